namespace PELSALIA.Millennium
{
    /// <summary>
    /// Represents the current enum state thats the game is in.
    /// </summary>
    public enum GameStateEnum
    {
        ///<value>Value for when the game is in PlayerBase state</value>
        PLAYER_BASE,

        ///<value>Value for when the game is in WorldMap state</value>
        WORLD_MAP,

        ///<value>Value for when the game is in prospecting state</value>
        PROSPECTING,

        ///<value>Value for while a tutorial holds the game (set by its ChangeGameStateTutorialInstruction)</value>
        Tutorial,

        ///<value>Value for before the game has entered any state</value>
        UNDEFINED
    }
}
