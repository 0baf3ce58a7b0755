/*
 * Each gameplay behaviour is checked end to end. A test builds a few objects or the whole
 * gameScene, sets gamepad axes and buttons through Input, advances frames with Engine.Run, and
 * then asserts on component fields, the live object list and console output. Every test relies on
 * the SceneTest constructor, which resets input, screen size, the PlayerPrefs file and the scene.
 * Tests that load gameScene depend on the positions GameScene.Build gives, such as the fake enemy
 * up and to the right of the player and the bullets' lane below it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One short test a job of ../shared/JOBS.md, on the stand-in's frame loop
public class JobTests : SceneTest
{
    [Fact]
    public void LeftStickSetsVelocityToDirectionTimesMoveSpeed()
    {
        PlayerMovement movement = MakePlayer();
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        Engine.Run(2);
        // With both axes at 1, each component is expected to be 5 / √2 ≈ 3.536, so the direction
        // is taken at length 1 and then scaled by a move speed of 5.
        Assert.Equal(5 / MathF.Sqrt(2), movement.rb.velocity.x, 3);
        Assert.Equal(5 / MathF.Sqrt(2), movement.rb.velocity.y, 3);
    }

    [Fact]
    public void Fire1BoostsInBoostColourUntilLetGo()
    {
        PlayerMovement movement = MakePlayer();
        SpriteRenderer sprite = movement.GetComponent<SpriteRenderer>();
        Input.SetAxis("Horizontal", 1);
        Input.SetButton("Fire1", true);
        Engine.Run(2);
        // While Fire1 is held, the x velocity is 10, twice the unboosted 5 checked after release.
        Assert.Equal(10, movement.rb.velocity.x, 3);
        Assert.Equal(movement.boostColor, sprite.color);
        Input.SetButton("Fire1", false);
        Engine.Run(2);
        Assert.Equal(5, movement.rb.velocity.x, 3);
        Assert.Equal(Color.white, sprite.color);
    }

    [Fact]
    public void RightStickTurnsRectangleAndCentredStickLeavesIt()
    {
        RotateToAnalogStick rotate = Make("Aim").AddComponent<RotateToAnalogStick>();
        rotate.rectangleTransform = Make("Rectangle").transform;
        // The stick points straight up for one frame and is then released. The rectangle still
        // reads 90 degrees afterwards, so a centred stick does not reset the angle.
        Sling(0, 1, 1);
        Assert.Equal(90, rotate.rectangleTransform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void ReleasedStickSlingsArmOppositeThenTurnsItsColliderOff()
    {
        ProjectArmOnRelease projectArm = MakeArm();
        Transform arm = projectArm.armTransform;
        Input.SetAxis("RightHorizontal", 1);
        Engine.Run(1);
        // The rectangle shows only while the stick is pushed. The Sling below releases it, and the
        // rectangle hides again.
        Assert.True(Find("Rectangle").activeSelf);
        Sling(0, 0, 0);
        Assert.False(Find("Rectangle").activeSelf);
        Assert.Null(arm.parent);
        // The stick was pushed right, toward +x, so the arm leaves the player and lands opposite.
        // It goes from (0, -1) to (-5, -1), five units left, turned 180 degrees.
        Assert.Equal(new Vector3(-5, -1, 0), arm.position);
        Assert.Equal(180, arm.rotation.eulerAngles.z, 3);
        Assert.True(projectArm.GetComponent<AudioSource>().isPlaying);
        // After 25 more frames out, the arm's collider is off and it wears the disabled colour.
        Engine.Run(25);
        Assert.False(arm.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(projectArm.disabledColor, arm.GetComponent<SpriteRenderer>().color);
        // Flicking again while the arm is out leaves it there
        Sling(-1, 0, 1);
        Assert.Equal(new Vector3(-5, -1, 0), arm.position);
        // The second flick must not raise anything that reaches the console.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ArmTouchingGreenEnemyCapturesIt()
    {
        ArmCollision armCollision = Body("Small Rectangle", 0, 0, isTrigger: true).AddComponent<ArmCollision>();
        GameObject enemy = Body("greenEnemy", 0.5f, 0, "greenEnemy");
        // The arm's trigger at the origin and the enemy at x = 0.5 overlap, both with radius 0.5.
        // One frame is enough for the enemy to be removed, counted and logged.
        Engine.Run(1);
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.Equal(1, armCollision.captureCount);
        Assert.Contains("Capture Count: 1", log.ToString());
    }

    [Fact]
    public void ArmTouchingFakeEnemyReloadsGameSceneAfterDelay()
    {
        LoadGameScene();
        GameObject fakeEnemy = Find("fakeEnemy");
        // Pushing the stick down-left slings the arm up-right. Five units from (0, -1) along that
        // diagonal reaches about (3.54, 2.54), on the fake enemy at (3.5, 2.5).
        Sling(-1, -1, 2);
        Assert.DoesNotContain(fakeEnemy, Engine.objects);
        // For 49 frames the scene has no fake enemy. On the next frame a new one exists, so the
        // whole scene was rebuilt and the old object was not merely re-enabled.
        Engine.Run(49);
        Assert.DoesNotContain(Engine.objects, o => o.name == "fakeEnemy");
        Engine.Run(1);
        Assert.NotSame(fakeEnemy, Find("fakeEnemy"));
    }

    [Fact]
    public void CapturedCountShowsTheArmsCount()
    {
        LoadGameScene();
        // The stick points down, so the arm is slung five units up from (0, -1) to (0, 4). That is
        // the dispenser's spot, where green enemies appear.
        Sling(0, -1, 25);
        int captureCount = Find<ArmCollision>("Small Rectangle").captureCount;
        Assert.True(captureCount > 0);
        Assert.Equal("Captured: " + captureCount, Find<Text>("CaptureCount").text);
    }

    [Fact]
    public void VictorySavesBestScoreThatShowsAfterRestartUntilReset()
    {
        LoadGameScene();
        // 1501 frames runs past the countdown's end, as CountdownCountsDownToVictory shows, so
        // victory fires and saves the best score.
        Sling(0, -1, 1501);
        int captureCount = Find<ArmCollision>("Small Rectangle").captureCount;
        Assert.True(captureCount > 0);

        // The program starts again and reads PlayerPrefs from the file
        PlayerPrefs.filePath = prefsFile;
        LoadGameScene();
        Engine.Run(1);
        Assert.Equal("Best: " + captureCount, Find<Text>("HighScore").text);
        // Resetting writes 0 straight back to PlayerPrefs.
        Find<HighScoreManager>("HighScoreManager").ResetHighScore();
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void DetachedArmStayingInDoorknobOpensTheDoor()
    {
        // The door is at x = 0 and its doorknob trigger is at x = 1. The arm sits on the doorknob
        // at x = 1 with no parent, which counts as detached.
        GameObject door = MakeDoor(0, Body("Small Rectangle", 1, 0, isTrigger: true).transform);
        Engine.Run(2);
        Assert.DoesNotContain(door, Engine.objects);
        Assert.DoesNotContain(Engine.objects, o => o.name == "Doorknob");
    }

    [Fact]
    public void DispenserSpawnsSpawnRateEnemiesASecondWithinSpawnRadius()
    {
        GameObject enemy = Make("greenEnemy");
        // The template is disabled so that only its copies, named with "(Clone)", act and are
        // counted.
        enemy.SetActive(false);
        EnemyDispenser dispenser = Make("EnemyDispenser", 3, 4).AddComponent<EnemyDispenser>();
        dispenser.enemyPrefab = enemy;
        Engine.Run(50);
        GameObject[] spawned = Engine.objects.Where(o => o.name == "greenEnemy(Clone)").ToArray();
        // 50 frames give exactly two enemies. Each lies within one unit of the dispenser at (3,
        // 4).
        Assert.Equal(2, spawned.Length);
        Assert.All(spawned, o => Assert.True((o.transform.position - dispenser.transform.position).magnitude <= 1));
    }

    [Fact]
    public void DespawnerDestroysGreenEnemiesEnteringOrCollidingOnly()
    {
        // One despawner is a trigger and the other is solid. The asserts check that both destroy a
        // tagged green enemy but leave the untagged player alone.
        Body("Despawner", 0, 0, isTrigger: true).AddComponent<GreenEnemyDespawner>();
        Body("Despawner", 10, 0).AddComponent<GreenEnemyDespawner>();
        GameObject entering = Body("greenEnemy", 0.5f, 0, "greenEnemy");
        GameObject colliding = Body("greenEnemy", 10.5f, 0, "greenEnemy");
        GameObject other = Body("Player", -0.5f, 0);
        Engine.Run(1);
        Assert.DoesNotContain(entering, Engine.objects);
        Assert.DoesNotContain(colliding, Engine.objects);
        Assert.Contains(other, Engine.objects);
    }

    [Fact]
    public void LauncherFiresFireRateProjectilesLeftFromItsPosition()
    {
        GameObject bullet = Make("unfriendly");
        bullet.AddComponent<Rigidbody2D>();
        bullet.SetActive(false);
        Make("Launcher", 2, 3).AddComponent<ProjectileLauncher>().projectilePrefab = bullet;
        Engine.Run(60);
        GameObject[] fired = Engine.objects.Where(o => o.name == "unfriendly(Clone)").ToArray();
        // 60 frames give two shots. Each starts at the launcher's height y = 3 and moves left at
        // 10.
        Assert.Equal(2, fired.Length);
        Assert.Equal(3, fired[0].transform.position.y, 3);
        Assert.Equal(-10, fired[0].GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void BulletEnteringDestroyZoneIsDestroyed()
    {
        Body("DestroyZone", 0, 0, "DestroyZone", true);
        GameObject bullet = Body("unfriendly", 0.5f, 0);
        bullet.AddComponent<BulletDestroyer>();
        Engine.Run(1);
        // The bullet at x = 0.5 overlaps the tagged trigger zone at the origin, so BulletDestroyer
        // removes it on the first frame.
        Assert.DoesNotContain(bullet, Engine.objects);
    }

    [Fact]
    public void PatrolGoesThroughRectangleCornersAndRoundAgain()
    {
        Transform patrol = Make("Launcher", 1, 1).AddComponent<RectangleMovement>().transform;
        // The default rectangle takes 100 frames to cover 10 units right and 60 to cover 6 units
        // up, which is 0.1 a frame. A full loop of 2 × (10 + 6) = 32 units therefore takes 320
        // frames and ends back at (11, 7).
        Engine.Run(100);
        Assert.Equal(new Vector3(11, 1, 0), patrol.position);
        Engine.Run(60);
        Assert.Equal(new Vector3(11, 7, 0), patrol.position);
        Engine.Run(320);
        Assert.Equal(new Vector3(11, 7, 0), patrol.position);
    }

    [Fact]
    public void RotatorTurnsRotationSpeedDegreesASecondAboutItsAxis()
    {
        Transform spinner = Make("Spinner").AddComponent<ObjectRotator>().transform;
        Engine.Run(50);
        // After 50 frames the spinner reads 30 degrees about y, so its default axis is y.
        // GameScene sets z instead.
        Assert.Equal(30, spinner.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void CameraStandsAtTargetPlusOffset()
    {
        CameraFollow follow = Make("Main Camera").AddComponent<CameraFollow>();
        follow.target = Make("Player", 3, 4).transform;
        follow.offset = new Vector3(0, 0, -10);
        Engine.Run(1);
        Assert.Equal(new Vector3(3, 4, -10), follow.transform.position);
    }

    [Fact]
    public void CountdownCountsDownToVictory()
    {
        LoadGameScene();
        // 51 frames reads "29", and 1501 frames in total reads "0". On reaching 0, victory shows
        // and player movement is switched off.
        Engine.Run(51);
        Assert.Equal("29", Find<Text>("Timer").text);
        Engine.Run(1450);
        Assert.Equal("0", Find<Text>("Timer").text);
        Assert.True(Find("VictoryScreen").activeSelf);
        Assert.False(Find<PlayerMovement>("Player").enabled);
    }

    [Fact]
    public void BulletHittingPlayerFlashesItAndEndsTheGame()
    {
        LoadGameScene();
        WalkIntoBullets();
        Assert.True(Find("GameOverScreen").activeSelf);
        // The hit flashes the player red and ends the game. Ten frames later the colour is white
        // again.
        Assert.Equal(Color.red, Find<SpriteRenderer>("Player").color);
        Assert.False(Find<PlayerMovement>("Player").enabled);
        Engine.Run(10);
        Assert.Equal(Color.white, Find<SpriteRenderer>("Player").color);
    }

    [Theory]
    [InlineData(2560, 1080, 0.125f, 0, 0.75f, 1)]
    [InlineData(1920, 1440, 0, 0.125f, 1, 0.75f)]
    [InlineData(1920, 1080, 0, 0, 1, 1)]
    public void LetterboxKeepsAspectRatioInsideScreen(int width, int height, float x, float y, float rectWidth, float rectHeight)
    {
        Screen.width = width;
        Screen.height = height;
        GameObject mainCamera = Make("Main Camera");
        Camera camera = mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<Letterbox>();
        Engine.Run(1);
        // A 2560 × 1080 screen is wider than 16:9. The view keeps 1.778 / 2.370 = 0.75 of the
        // width, centred with 0.125 on each side. A 1920 × 1440 screen is taller, so the height
        // shrinks the same way. A 1920 × 1080 screen keeps the full rect.
        Assert.Equal(new[] { x, y, rectWidth, rectHeight }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height }, (a, b) => MathF.Abs(a - b) < 1e-4f);
    }

    [Fact]
    public void StartOnGameOverScreenReloadsTheScene()
    {
        LoadGameScene();
        GameObject player = Find("Player");
        WalkIntoBullets();
        Input.SetButton("Start", true);
        Engine.Run(1);
        // The old player is gone and the new GameOverScreen starts hidden, which shows the whole
        // scene was loaded again.
        Assert.DoesNotContain(player, Engine.objects);
        Assert.False(Find("GameOverScreen").activeSelf);
    }
}
