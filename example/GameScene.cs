using UnityEngine;
using UnityEngine.UI;

// Builds gameScene in code, as Unity loads it from its scene file, with the Inspector's fields set
public static class GameScene
{
    public static void Build()
    {
        // Art and sound are blank placeholders
        AudioClip blank = new AudioClip();

        // The screens start hidden
        GameObject gameOverScreen = Place("GameOverScreen", 0, 0);
        gameOverScreen.SetActive(false);
        GameObject victoryScreen = Place("VictoryScreen", 0, 0);
        victoryScreen.SetActive(false);
        HighScoreManager highScoreManager = Place("HighScoreManager", 0, 0).AddComponent<HighScoreManager>();

        // The player, moved by the left stick
        GameObject player = Place("Player", 0, 0);
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<CircleCollider2D>();
        PlayerMovement playerMovement = player.AddComponent<PlayerMovement>();
        playerMovement.rb = player.AddComponent<Rigidbody2D>();
        playerMovement.boostSound = blank;
        PlayerCollisionFlash collisionFlash = player.AddComponent<PlayerCollisionFlash>();
        collisionFlash.gameOverScreen = gameOverScreen;
        collisionFlash.winScreen = victoryScreen;
        collisionFlash.playerMovement = playerMovement;
        collisionFlash.collisionSound = blank;

        // The arm hangs below the player, so that what comes at the player's sides hits the player first
        GameObject arm = Place("Small Rectangle", 0, -1, player);
        arm.AddComponent<SpriteRenderer>();
        Trigger(arm, 0.75f);
        ArmCollision armCollision = arm.AddComponent<ArmCollision>();
        armCollision.victoryScreen = victoryScreen;
        armCollision.highScoreManager = highScoreManager;
        armCollision.captureSound = blank;

        // The aim: its rectangle turns to the right stick and shows while the stick is pushed
        GameObject aim = Place("Aim", 0, 0, player);
        GameObject rectangle = Place("Rectangle", 0, 0, aim);
        rectangle.AddComponent<SpriteRenderer>();
        aim.AddComponent<RotateToAnalogStick>().rectangleTransform = rectangle.transform;
        ProjectArmOnRelease projectArm = aim.AddComponent<ProjectArmOnRelease>();
        projectArm.armTransform = arm.transform;
        projectArm.gameOverScreen = gameOverScreen;
        projectArm.victoryScreen = victoryScreen;
        projectArm.extendSound = blank;

        // The UI
        CountdownTimer countdownTimer = Place("Timer", 0, 0).AddComponent<CountdownTimer>();
        countdownTimer.timerText = countdownTimer.gameObject.AddComponent<Text>();
        countdownTimer.gameOverScreen = gameOverScreen;
        countdownTimer.victoryScreen = victoryScreen;
        countdownTimer.playerMovement = playerMovement;
        collisionFlash.countdownTimer = countdownTimer;
        CaptureCountDisplay captureCountDisplay = Place("CaptureCount", 0, 0).AddComponent<CaptureCountDisplay>();
        captureCountDisplay.captureCountText = captureCountDisplay.gameObject.AddComponent<Text>();
        captureCountDisplay.armCollision = armCollision;
        HighScoreDisplay highScoreDisplay = Place("HighScore", 0, 0).AddComponent<HighScoreDisplay>();
        highScoreDisplay.highScoreText = highScoreDisplay.gameObject.AddComponent<Text>();
        highScoreDisplay.highScoreManager = highScoreManager;
        ReloadSceneOnStart reload = Place("Restart", 0, 0).AddComponent<ReloadSceneOnStart>();
        reload.gameOverScreen = gameOverScreen;
        reload.victoryScreen = victoryScreen;

        // The camera
        GameObject mainCamera = Place("Main Camera", 0, 0);
        mainCamera.AddComponent<Camera>();
        CameraFollow cameraFollow = mainCamera.AddComponent<CameraFollow>();
        cameraFollow.target = player.transform;
        cameraFollow.offset = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Letterbox>();

        // Green enemies drift left from the dispenser above the player into the despawner; the arm slung down lands among them
        GameObject greenEnemy = Place("greenEnemy", 0, 0);
        greenEnemy.tag = "greenEnemy";
        greenEnemy.AddComponent<SpriteRenderer>();
        greenEnemy.AddComponent<CircleCollider2D>();
        greenEnemy.AddComponent<Rigidbody2D>().velocity = new Vector2(-2, 0);
        greenEnemy.SetActive(false);
        Place("EnemyDispenser", 0, 4).AddComponent<EnemyDispenser>().enemyPrefab = greenEnemy;
        GameObject despawner = Place("GreenEnemyDespawner", -5, 4);
        Trigger(despawner, 1);
        despawner.AddComponent<GreenEnemyDespawner>();

        // The arm slung up and right lands on the fake enemy, slung left on the doorknob
        GameObject fakeEnemy = Place("fakeEnemy", 3.5f, 2.5f);
        fakeEnemy.tag = "fakeEnemy";
        fakeEnemy.AddComponent<SpriteRenderer>();
        fakeEnemy.AddComponent<CircleCollider2D>();
        GameObject door = Place("Door", -6, -1);
        door.AddComponent<SpriteRenderer>();
        GameObject doorknob = Place("Doorknob", 1, 0, door);
        doorknob.tag = "Doorknob";
        Trigger(doorknob, 0.5f);
        doorknob.AddComponent<DestroyDoorknobParent>().playerArm = arm.transform;

        // Bullets fly left below the player, from a patrolling launcher into the destroy zone
        GameObject bullet = Place("unfriendly", 0, 0);
        bullet.tag = "unfriendly";
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<CircleCollider2D>().radius = 0.25f;
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<BulletDestroyer>();
        bullet.SetActive(false);
        GameObject launcher = Place("Launcher", 12, -7);
        launcher.AddComponent<SpriteRenderer>();
        RectangleMovement patrol = launcher.AddComponent<RectangleMovement>();
        patrol.rectangleWidth = 4;
        patrol.rectangleHeight = 2;
        launcher.AddComponent<ProjectileLauncher>().projectilePrefab = bullet;
        GameObject destroyZone = Place("DestroyZone", -12, -6);
        destroyZone.tag = "DestroyZone";
        Trigger(destroyZone, 2);

        // Something that turns
        GameObject spinner = Place("Spinner", 8, 3);
        spinner.AddComponent<SpriteRenderer>();
        spinner.AddComponent<ObjectRotator>().rotationAxis = new Vector3(0, 0, 1);
    }

    static GameObject Place(string name, float x, float y, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    static void Trigger(GameObject gameObject, float radius)
    {
        CircleCollider2D trigger = gameObject.AddComponent<CircleCollider2D>();
        trigger.isTrigger = true;
        trigger.radius = radius;
    }
}
