using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one global world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world with the example's scenes and prefabs registered.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        Scenes.RegisterAll();
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>Loads a scene as the game does and lets its first frames run.</summary>
    protected static void Load(string scene, float seconds = 0.5f)
    {
        Application.LoadLevel(scene);
        EngineHost.Run(seconds);
    }

    /// <summary>The player's money in the user record.</summary>
    protected static int Money
    {
        get { return Main.Sington().GetUserData().money; }
        set { Main.Sington().GetUserData().money = value; }
    }

    /// <summary>Clicks the button on the object, as the player does, and lets it act.</summary>
    protected static void Press(GameObject button)
    {
        button.GetComponent<Button>().onClick.Invoke();
        Run(0.5f);
    }

    /// <summary>Steps frames and requires that no script threw.</summary>
    protected static void Run(float seconds)
    {
        EngineHost.Run(seconds);
        Assert.Empty(EngineHost.Exceptions);
    }
}
