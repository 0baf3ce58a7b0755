using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is shared state: the tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene, the gamepad let go, a 1920 x 1080 screen and PlayerPrefs in a file of its own
public abstract class SceneTest : IDisposable
{
    /// <summary>
    /// Each test gets its own prefs file, so saved scores do not carry over between tests.
    /// </summary>
    protected readonly string prefsFile = Path.GetTempFileName();
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.filePath = prefsFile;
        Input.ResetInputAxes();
        Screen.width = 1920;
        Screen.height = 1080;
        // Tests assert on logged text, so all console output is collected in log.
        Console.SetOut(log);
        Console.SetError(log);
        SceneManager.Register("gameScene", GameScene.Build);
        SceneManager.Register("empty", () => { });
        // Loading an empty scene clears every object left by the previous test, and Run(0) applies
        // the load without advancing time.
        SceneManager.LoadScene("empty");
        Engine.Run(0);
    }

    public void Dispose() => File.Delete(prefsFile);

    protected static void LoadGameScene()
    {
        SceneManager.LoadScene("gameScene");
        Engine.Run(0);
    }

    /// <summary>
    /// Throws if no object has that name.
    /// </summary>
    protected static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    protected static T Find<T>(string name) => Find(name).GetComponent<T>();

    protected static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        // The parent is set first, so x and y are local to it.
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    // An object with a circle collider of radius 0.5
    protected static GameObject Body(string name, float x, float y, string tag = "Untagged", bool isTrigger = false, GameObject parent = null)
    {
        GameObject gameObject = Make(name, x, y, parent);
        gameObject.tag = tag;
        gameObject.AddComponent<CircleCollider2D>().isTrigger = isTrigger;
        return gameObject;
    }

    // Pull the right stick for a frame, let it go and run on
    protected static void Sling(float horizontal, float vertical, int frames)
    {
        Input.SetAxis("RightHorizontal", horizontal);
        Input.SetAxis("RightVertical", vertical);
        Engine.Run(1);
        Input.SetAxis("RightHorizontal", 0);
        Input.SetAxis("RightVertical", 0);
        Engine.Run(frames);
    }

    // In gameScene, walk down into the bullets' way and wait there until one hits
    protected static void WalkIntoBullets()
    {
        // Gives up after 300 frames, and stops as soon as the game over screen shows.
        for (int frame = 0; frame < 300 && !Find("GameOverScreen").activeSelf; frame++)
        {
            // Walks down for the first 60 frames, then stands still.
            Input.SetAxis("Vertical", frame < 60 ? -1 : 0);
            Engine.Run(1);
        }
    }

    protected static PlayerMovement MakePlayer()
    {
        GameObject player = Make("Player");
        player.AddComponent<SpriteRenderer>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.rb = player.AddComponent<Rigidbody2D>();
        return movement;
    }

    // The player with its arm below it, and the aim that slings the arm
    protected static ProjectArmOnRelease MakeArm()
    {
        GameObject player = Make("Player");
        // The arm is a trigger one unit below the player and starts as its child.
        GameObject arm = Body("Small Rectangle", 0, -1, isTrigger: true, parent: player);
        arm.AddComponent<SpriteRenderer>();
        GameObject aim = Make("Aim", 0, 0, player);
        Make("Rectangle", 0, 0, aim);
        ProjectArmOnRelease projectArm = aim.AddComponent<ProjectArmOnRelease>();
        projectArm.armTransform = arm.transform;
        // Given a clip, so that throwing the arm plays a sound.
        projectArm.extendSound = new AudioClip();
        return projectArm;
    }

    // A door with a doorknob trigger a unit to its right, that the given arm opens
    protected static GameObject MakeDoor(float x, Transform playerArm, string tag = "Doorknob")
    {
        GameObject door = Make("Door", x, 0);
        // The doorknob is a child of the door, so destroying its parent removes the door.
        Body("Doorknob", 1, 0, tag, true, door).AddComponent<DestroyDoorknobParent>().playerArm = playerArm;
        return door;
    }
}
