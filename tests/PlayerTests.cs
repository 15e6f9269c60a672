/*
 * Drives the player's behaviours through whole levels: bullet damage from the saved gun level, the
 * rescue labels, ground fire and what the ray destroys, the missile cooldown, aim mode, the plane
 * transform, stomping, the rescue counter and losing by falling out. Each test starts from the
 * base class's reset engine and empty PlayerPrefs. It sets any prefs before Start, issues text
 * commands through Run, and then inspects scene objects found by their unique names.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// The gun level maps to bullet damage: 0 gives 0, 1 gives 5, 2 gives 6 and 3 gives 8.
    /// </summary>
    [Theory]
    [InlineData(0, 0f)]
    [InlineData(1, 5f)]
    [InlineData(2, 6f)]
    [InlineData(3, 8f)]
    public void LevelStartSetsBulletDamageFromTheGunLevel(int gunLevel, float damage)
    {
        // This runs after the base constructor has cleared PlayerPrefs and before Start, so the
        // level reads this value when it starts.
        PlayerPrefs.SetInt("gunLevel", gunLevel);
        Start(2);
        Run("wait 0.02");
        Assert.Equal(damage, Get<BulletScript>("bullets").damage);
    }

    /// <summary>
    /// Levels 1 and 3 show "/level" as the total, with counts of 0 and 3. Level 16 leaves both
    /// labels empty.
    /// </summary>
    [Theory]
    [InlineData(1, "/1", "0")]
    [InlineData(3, "/3", "3")]
    [InlineData(16, "", "")]
    public void LevelStartSetsRescueLabelsAndTurnsControlsOn(int level, string total, string count)
    {
        Start(level);
        Run("wait 0.02");
        Assert.Equal(total, Get<Text>("TotalRescue").text);
        Assert.Equal(count, Get<Text>("RescueCount").text);
        Assert.True(Active("stompButton") && Active("jumpBtn"));
    }

    [Fact]
    public void GroundFireShootsAndTheRayDamagesEachKindOfTarget()
    {
        Start(2);
        // Holding fire for 0.24 s starts the shoot animation, both particle systems and the gun
        // sound. It moves the camera off its start, and it leaves the soldier at 10 health.
        Run("hold FireBullets", "wait 0.24");
        Assert.Equal(true, Get<Animator>("Player").parameters["Shoot"]);
        Assert.True(Get<ParticleSystem>("bullets").isPlaying && Get<ParticleSystem>("muzzle").isPlaying && Get<AudioSource>("bullets").isPlaying);
        Assert.NotEqual("(0, 2, -5)", Obj("mainCam").transform.position.ToString());
        Assert.Equal(10, Get<EnemyFireGrounded>("enemySoldier").health);
        // After 2.7 s more, the soldier, plane and block are gone, while the car gunner still has
        // 20 health.
        Run("wait 2.7");
        Assert.DoesNotContain(Engine.objects, o => o.name is "enemySoldier" or "enemyPlane" or "block");
        Assert.Equal(20, Get<EnemyFireGrounded>("carGunner").health);
        Run("release FireBullets", "wait 0.02");
        Assert.Equal(false, Get<Animator>("Player").parameters["Shoot"]);
        Assert.False(Get<ParticleSystem>("bullets").isPlaying || Get<ParticleSystem>("muzzle").isPlaying);
    }

    [Fact]
    public void FirstFireOnLevelOneBringsBackTheControls()
    {
        Start(1);
        // The fire is held for 0.1 s. The button stays locked 2.9 s after the first fire and is
        // usable by 3.1 s, so it unlocks somewhere in between.
        Run("hold FireBullets", "wait 0.1", "release FireBullets");
        Assert.Equal(1f, Get<CanvasGroup>("PlayerJoyStick").alpha);
        Assert.True(Get<CanvasGroup>("RCCright").interactable && Active("JoyStickAnimation"));
        Run("wait 2.8");
        Assert.False(Get<Button>("controlButton0").interactable);
        Run("wait 0.2");
        Assert.True(Get<Button>("controlButton0").interactable);
        Assert.False(Active("JoyStickAnimation"));
    }

    [Fact]
    public void MissileFiresOnceACooldown()
    {
        Start(2);
        // The second tap falls inside the cooldown and adds no missile. A tap 2.1 s later adds
        // one.
        Run("wait 2.1", "tap FireMissile", "tap FireMissile");
        Assert.Single(Engine.objects, o => o.name == "missile(Clone)");
        Run("wait 2.1", "tap FireMissile");
        Assert.Equal(2, Engine.objects.Count(o => o.name == "missile(Clone)"));
    }

    /// <summary>
    /// The missile button follows the bazooka pref. After leaving aim mode, the plane button comes
    /// back only when the player is not carrying anything.
    /// </summary>
    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void AimModeTogglesCameraAndControls(bool bazooka, bool carrying)
    {
        PlayerPrefs.SetInt("bazokaActivated", bazooka ? 1 : 0);
        Start(2);
        Run("wait 0.1", "click Player GroundShootingMode");
        Assert.Same(Obj("camTargetObject1").transform, Obj("mainCam").transform.parent);
        Assert.True(Get<SmoothMouseLook>("mainCam").enabled && Active("crossHair") && Active("touchPannal") && Active("fireButton"));
        Assert.Equal(bazooka, Active("missileButton"));
        Assert.False(Active("planeBtn") || Active("stompButton") || Get<FollowCamera>("mainCam").enabled);
        // Carrying is set directly, between the two toggles, so that the exit from aim mode sees
        // it.
        Get<Rescue>("Player").pick = carrying;
        Run("click Player GroundShootingMode");
        Assert.Null(Obj("mainCam").transform.parent);
        Assert.True(Get<FollowCamera>("mainCam").enabled && Active("stompButton"));
        Assert.False(Active("crossHair") || Active("missileButton") || Get<SmoothMouseLook>("mainCam").enabled);
        Assert.Equal(!carrying, Active("planeBtn"));
    }

    [Fact]
    public void AimModeTutorialStepOnLevelOneAndNoAimWhileBusy()
    {
        Start(1);
        // On level 1, aiming while a stomp is under way leaves the camera unparented. Yet it still
        // shows the tutorial arrow and the fire button.
        Run("wait 0.1", "click Player Stomping", "click Player GroundShootingMode");
        Assert.True(Active("arrow4"));
        Assert.Equal(1f, Get<CanvasGroup>("fireButton").alpha);
        Assert.Null(Obj("mainCam").transform.parent);
    }

    [Fact]
    public void AimingTurnsTheCameraBodyAndGunTowardsTheHit()
    {
        Start(2);
        Run("wait 0.1", "click Player GroundShootingMode", "wait 0.1");
        Transform gun = Obj("gunMesh").transform;
        // The gun points within 5 degrees of the soldier, and the crosshair's x lies between 900
        // and 1020.
        Assert.InRange(Vector3.Angle(gun.forward, Obj("enemySoldier").transform.position - gun.position), 0, 5);
        Assert.InRange(Obj("crossHair").transform.position.x, 900, 1020);
        // A full Mouse X axis held for 0.4 s turns the camera to a yaw of 39 to 41 degrees. The
        // player's yaw matches it when both are rounded to two decimals.
        Run("axis Mouse X 1", "wait 0.4", "axis Mouse X 0", "wait 0.1");
        Assert.InRange(Obj("mainCam").transform.eulerAngles.y, 39, 41);
        Assert.Equal(Obj("mainCam").transform.eulerAngles.y, Obj("Player").transform.eulerAngles.y, 2);
        Assert.InRange(Vector3.Angle(gun.forward, Obj("wall").transform.position - gun.position), 0, 5);
    }

    [Fact]
    public void PlaneTransformTurnsTheRobotIntoThePlane()
    {
        Start(2);
        // The transformer shows at once. By 1.3 s the plane body, controls and camera follow are
        // on, and the robot controller is off.
        Run("wait 0.1", "click Player PlaneTransform");
        Assert.True(Active("transformer") && !Active("robotBody") && Get<AudioSource>("Player").isPlaying);
        Run("wait 1.3");
        Assert.True(Active("planeBody") && Active("robotBtn") && Active("planeControlles") && Get<PlaneController>("Player").enabled);
        Assert.False(Active("transformer") || Active("planeBtn") || Get<PlayerController>("Player").enabled);
        Assert.True(Get<CameraSmoothFollow>("mainCam").enabled && !Get<FollowCamera>("mainCam").enabled);
        // In Unity, direction 2 lays the capsule along the Z axis.
        Assert.Equal(2, Get<CapsuleCollider>("Player").direction);
        // After EnablePlaneButton, the plane button is still hidden at 1.9 s and is back by 2.1 s.
        Run("click Player EnablePlaneButton", "wait 1.9");
        Assert.False(Active("planeBtn"));
        Run("wait 0.2");
        Assert.True(Active("planeBtn"));
    }

    [Fact]
    public void StompHitsOnceUntilItEndsAndFeetSound()
    {
        Start(2);
        Run("wait 0.1", "click Player Stomping");
        Animator animator = Get<Animator>("Player");
        Assert.Equal(true, animator.parameters["Stomp"]);
        // The trigger is cleared here, so the assertions below can tell whether the next Stomping
        // click sets it again.
        animator.ResetTrigger("Stomp");
        // While a stomp is under way, Stomping and PlaneTransform do nothing. StompHit plays the
        // stomp sound and shows stompObj.
        Run("click Player StompHit", "click Player Stomping", "click Player PlaneTransform");
        Assert.Equal("stompSound", LastSound("Player"));
        Assert.True(Active("stompObj") && !Active("transformer") && !animator.parameters.ContainsKey("Stomp"));
        // After 0.9 s a new stomp is accepted again, stompObj is hidden, and the left foot plays
        // its own step sound.
        Run("wait 0.9", "click Player Stomping", "click Player LeftFoot");
        Assert.False(Active("stompObj"));
        Assert.True(animator.parameters.ContainsKey("Stomp"));
        Assert.Equal("leftFootStep", LastSound("Player"));
    }

    [Fact]
    public void RescueCounterShowsKillsLessObjectives()
    {
        Start(2);
        Run("wait 0.02");
        // Objectives is raised only after the level has started. One DecreaseTotalCount click then
        // shows 2 on the label.
        GameManager.Instance.Objectives = 1;
        Run("click Player DecreaseTotalCount");
        Assert.Equal("2", Get<Text>("RescueCount").text);
    }

    [Fact]
    public void FallingOutLosesTheRound()
    {
        Start(2);
        Run("wait 0.02", "touch over");
        Assert.True(Active("gameLoseDailog"));
    }
}
