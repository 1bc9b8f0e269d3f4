namespace Wizard
{
    /// <summary>
    /// A leader of the master data: character, class, skin and name, its class root view (under the class mesh
    /// folder) and class colour.
    /// </summary>
    public class ClassCharacterMasterData
    {
        public int chara_id;
        public int class_id;
        public int skin_id;
        public string name;
        public string path;
        public int ClassColorId;
    }
}
