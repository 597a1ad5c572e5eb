namespace Data
{
    /// <summary>
    /// The top-level record that DataBuilder writes and reads, holding the GameData as field 1.
    /// </summary>
    public class Root
    {
        public Data.GameData gameData;
    }
}
