// Stand-in for the Spine runtime: a named skin of a skeleton, e.g. one face of a leader ("skin_01").
namespace Spine
{
    public class Skin
    {
        internal Skin(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
