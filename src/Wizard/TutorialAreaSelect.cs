namespace Wizard
{
    /// <summary>
    /// A tutorial chapter of the master data.
    /// </summary>
    public class TutorialAreaSelect
    {
        public int ChapterId;
        public string _bg_file_name;
        public float _x_coordinate;
        public float _y_coordinate;
        public int _show_subtitles;
        public int _tutorialStep;
    }
}
