// Stand-in for the Spine runtime: a named skin of a skeleton, e.g. one face of a leader ("skin_01").
using System;

namespace Spine
{
    public class Skin
    {
        internal Skin(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", "name cannot be null.");
            }
            Name = name;
        }

        public string Name { get; private set; }
    }
}
