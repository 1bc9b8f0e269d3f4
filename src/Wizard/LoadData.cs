namespace Wizard
{
    /// <summary>
    /// What the server told the game about the user when it loaded: the tutorial steps among others.
    /// </summary>
    public class LoadData
    {
        public class UserTutorial
        {
            public int tutorial_step;
            public int tutorial_replay_step;
        }

        public class Content
        {
            public UserTutorial _userTutorial = new UserTutorial();
        }

        public Content data = new Content();
    }
}
