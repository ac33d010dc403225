namespace weltaRex
{
    internal enum GameEngineType
    {
        /// <summary>
        /// Type of the game engine is Unity.
        /// </summary>
        GAME_ENGINE_TYPE_UNITY = 0,
        /// <summary>
        /// Type of the game engine is Unreal.
        /// </summary>
        GAME_ENGINE_TYPE_UNREAL = 1
    }
}
