// Stand-in for the store-rating prompt: never prompts and goes straight on with the level's callback.
using System;

public class RatemeLevelHandler
{
    static readonly RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance()
    {
        return instance;
    }

    public void CompleteLevel(string levelName, Action onDone)
    {
        onDone();
    }
}
