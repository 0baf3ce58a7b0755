/*
 * The edge branches the gameplay tests rest on are checked here: boost overheating and cooling,
 * the slung arm's return and the screens switching its collider off, hits and the countdown after
 * a screen shows, a lower score, the door's two refusals, and the launcher's two misconfigured
 * cases. Each test builds only the objects its branch needs, or loads gameScene, and reads the
 * result from fields, colours, the object list or the console.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The branches that the jobs rest on
public class RuleTests : SceneTest
{
    [Fact]
    public void HeldBoostOverheatsFlashingAtNormalSpeedUntilCooledDown()
    {
        PlayerMovement movement = MakePlayer();
        SpriteRenderer sprite = movement.GetComponent<SpriteRenderer>();
        Input.SetAxis("Horizontal", 1);
        Input.SetButton("Fire1", true);
        // After 152 frames of held boost, the player shows the overheat colour and its speed falls
        // back to the unboosted 5. Ten frames later it shows the flash colour.
        Engine.Run(152);
        Assert.Equal(movement.overheatColor, sprite.color);
        Assert.Equal(5, movement.rb.velocity.x, 3);
        Engine.Run(10);
        Assert.Equal(movement.overheatFlashColor, sprite.color);
        Input.SetButton("Fire1", false);
        // After release, 150 frames of cooling bring the colour back to white.
        Engine.Run(150);
        Assert.Equal(Color.white, sprite.color);
    }

    [Fact]
    public void SlungArmComesBackAfterStayDurationAndAShownScreenTurnsItsColliderOff()
    {
        ProjectArmOnRelease projectArm = MakeArm();
        Transform arm = projectArm.armTransform;
        CircleCollider2D armCollider = arm.GetComponent<CircleCollider2D>();
        projectArm.victoryScreen = Make("VictoryScreen");
        projectArm.victoryScreen.SetActive(false);
        Sling(1, 0, 51);
        // 51 frames after being slung, the arm is back under its original parent at (0, -1), with
        // its collider on and its colour white.
        Assert.Same(projectArm.originalParent, arm.parent);
        Assert.Equal(new Vector3(0, -1, 0), arm.position);
        Assert.True(armCollider.enabled);
        Assert.Equal(Color.white, arm.GetComponent<SpriteRenderer>().color);
        projectArm.victoryScreen.SetActive(true);
        Engine.Run(1);
        // Showing the victory screen switches the collider off within one frame, even with the arm
        // at home.
        Assert.False(armCollider.enabled);
    }

    [Fact]
    public void HitAfterVictoryDoesNotEndTheGame()
    {
        LoadGameScene();
        Engine.Run(1501);
        // The countdown has already ended in victory, so a bullet copy placed on the player must
        // neither end the game nor flash it red.
        UnityEngine.Object.Instantiate(Find("unfriendly"), Find("Player").transform.position, Quaternion.identity);
        Engine.Run(1);
        Assert.False(Find("GameOverScreen").activeSelf);
        Assert.Equal(Color.white, Find<SpriteRenderer>("Player").color);
    }

    [Fact]
    public void CountdownStopsOnceGameOverShowsInItsLastSecond()
    {
        LoadGameScene();
        // Game over shows 25 frames before the countdown would reach 0. The timer stays at "1",
        // and victory never shows.
        Engine.Run(1475);
        Find("GameOverScreen").SetActive(true);
        Engine.Run(100);
        Assert.Equal("1", Find<Text>("Timer").text);
        Assert.False(Find("VictoryScreen").activeSelf);
    }

    [Fact]
    public void LowerScoreLeavesBestAsItWas()
    {
        PlayerPrefs.SetInt("HighScore", 5);
        ArmCollision armCollision = Make("Small Rectangle").AddComponent<ArmCollision>();
        armCollision.victoryScreen = Make("VictoryScreen");
        armCollision.highScoreManager = Make("HighScoreManager").AddComponent<HighScoreManager>();
        // Make creates the victory screen active, so one frame is enough to compare 3 with the
        // stored best of 5. The best score remains 5.
        armCollision.captureCount = 3;
        Engine.Run(1);
        Assert.Equal(5, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void DoorStaysShutForArmStillOnItsParentOrDoorknobOfAnotherTag()
    {
        GameObject player = Make("Player");
        // One arm is still parented to the player, and the other door's doorknob is Untagged. Each
        // refusal is logged, and both doors stay.
        GameObject heldArmDoor = MakeDoor(0, Body("Small Rectangle", 1, 0, isTrigger: true, parent: player).transform);
        GameObject otherTagDoor = MakeDoor(10, Body("Small Rectangle", 11, 0, isTrigger: true).transform, "Untagged");
        Engine.Run(2);
        Assert.Contains(heldArmDoor, Engine.objects);
        Assert.Contains(otherTagDoor, Engine.objects);
        Assert.Contains("Arm is still a child of the player, doorknob not destroyed.", log.ToString());
        Assert.Contains("Doorknob Tag Mismatch", log.ToString());
    }

    [Fact]
    public void LauncherLogsPrefabWithoutRigidbodyAndDestroysItsCopyOrLogsNoPrefab()
    {
        GameObject bullet = Make("unfriendly");
        bullet.SetActive(false);
        Make("Launcher").AddComponent<ProjectileLauncher>().projectilePrefab = bullet;
        Make("Launcher").AddComponent<ProjectileLauncher>();
        Engine.Run(1);
        // A prefab without a Rigidbody2D has its copy destroyed, and a launcher without a prefab
        // only logs.
        Assert.DoesNotContain(Engine.objects, o => o.name == "unfriendly(Clone)");
        Assert.Contains("Projectile prefab does not have a Rigidbody2D component!", log.ToString());
        Assert.Contains("Projectile prefab not assigned!", log.ToString());
    }
}
