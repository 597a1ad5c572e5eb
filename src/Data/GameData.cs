namespace Data
{
    /// <summary>
    /// The saved game values that DataBuilder writes and reads; left unsealed, as DataBuilder
    /// refuses its subtypes on write.
    /// </summary>
    public class GameData
    {
        public string dataString;
        public int dataInt;
        public int[] difficulty;
        public int maxDifficultyNumber;
        public string key;
    }
}
