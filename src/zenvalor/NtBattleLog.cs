namespace zenvalor
{
    /// <summary>
    /// The log of a battle: the computer enemy's class and the story it belongs to (0: none).
    /// </summary>
    public class NtBattleLog
    {
        public int cpu_enemy_class_id;
        public int storyId;
    }
}
