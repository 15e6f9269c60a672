/*
 * Each test starts a level with Start, drives it with Run scripts of "wait" seconds and "click"
 * commands inherited from GameTest, and then finds scene objects by name through Get, Active and
 * Obj. The checks cover button locking at the start of level one, the excavator arrow, a
 * robot-to-jet-and-back round trip that carries HP and switches cameras and controls, and the
 * level-one tutorial arrows that follow the transforms.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TransformationTests : GameTest
{
    [Fact]
    public void LevelOneStartLocksAllButTheVehicleButton()
    {
        Start(1);
        Run("wait 0.02");
        // Only the first ten entries of DisableControlOfButtons are checked, and the gas button
        // counts as hidden because its CanvasGroup alpha is zero.
        Assert.All(Get<Transformation>("Transformation").DisableControlOfButtons.Take(10), b => Assert.False(b.interactable));
        Assert.True(Get<Button>("excavatorbutton").interactable && Active("arrow1"));
        Assert.Equal(0f, Get<CanvasGroup>("RCCgasBtn").alpha);
    }

    [Fact]
    public void ExcavatorLevelShowsItsArrowAndThePlayersButton()
    {
        Start(3, 2);
        Run("wait 3.9");
        Assert.True(Active("excavatorArrow") && Active("fireModeBtn2"));
        Assert.False(Active("planeBtn") || Active("fireModeBtn1") || Active("ExcavatorChild"));
        Run("wait 0.2", "click Transformation rebottoexcavator");
        Assert.True(Active("ExcavatorChild") && Active("OrbitCameraButton"));
        Assert.False(Active("excavatorArrow"));
    }

    [Fact]
    public void RobotToVehicleAndBackCarriesThePlayersHP()
    {
        Start(2, 2);
        Run("wait 0.1");
        Transformation tf = Get<Transformation>("Transformation");
        // Only the _dm2 components carry HP across a transform: 70 here should appear on
        // Excavator_dm2 while Excavator_dm1 stays at 100.
        tf.Robo_dm2.HP = 70;
        Run("click Transformation rebottoexcavator");
        Assert.Equal(70, tf.Excavator_dm2.HP);
        Assert.Equal(100, tf.Excavator_dm1.HP);
        Assert.True(Active("Animation2") && !Active("Player") && !Active("pickupbutton"));
        Assert.Equal(true, tf.Ani[1].parameters["Frwd"]);
        // The 2.1 second wait lets the transform animation finish before the jet, its camera and
        // its controls are checked.
        Run("wait 2.1");
        Assert.True(Active("Jet2") && Active("JetCamera2") && !Active("mainCam") && GameManager.Instance.Jet);
        // The positions are compared as ToString output, so they need to match only at the
        // rounding of Vector3's string form.
        Assert.Equal((Obj("Player").transform.position + Vector3.up).ToString(), Obj("Jet2").transform.position.ToString());
        Assert.Same(Obj("Jet2"), tf.Map.m_Target);
        Assert.Equal(1f, tf.JetControls.alpha);

        tf.Excavator_dm2.HP = 40;
        Run("click Transformation excavatortorebot");
        Assert.Equal(40, tf.Robo_dm2.HP);
        Assert.Equal(100, tf.Robo_dm1.HP);
        Assert.True(Active("Animation2") && !Active("Jet2"));
        Assert.Equal(true, tf.Ani[1].parameters["Reverse"]);
        Run("wait 2.1");
        Assert.True(Active("Player") && Active("mainCam") && !Active("JetCamera2") && !GameManager.Instance.Jet);
        // Going back to the robot puts Player five units above Jet2's height, compared to three
        // decimal places.
        Assert.Equal(Obj("Jet2").transform.position.y + 5, Obj("Player").transform.position.y, 3);
        Assert.Equal(1f, tf.TransformerControls.alpha);
    }

    [Fact]
    public void LevelOneTutorialStepsOfTheVehicle()
    {
        Start(1);
        Run("wait 0.1", "click Transformation rebottoexcavator");
        // Right after the first transform no tutorial arrow is shown, and arrow2 appears only once
        // the animation ends.
        Assert.False(Active("arrow1") || Active("ExcavatorFireButton") || Active("arrow2"));
        Run("wait 2.1");
        Assert.True(Active("arrow2"));
        Run("click Transformation excavatortorebot");
        Assert.False(Active("arrow2") || Get<Button>("excavatorbutton").interactable);
        Assert.True(Get<Button>("fireModeBtn1").interactable);
        Run("wait 2.1");
        Assert.True(Active("arrow3"));
    }
}
