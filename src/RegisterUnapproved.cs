/// <summary>
/// An action registered on this client that the server has not approved yet. A battle starts
/// with none.
/// </summary>
public class RegisterUnapproved
{
}
