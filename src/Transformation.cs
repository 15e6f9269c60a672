/*
 * Switches the current player between a robot form (Transformer objects) and a second form (Jet
 * objects, reached through rebottoexcavator), showing an Animation model in between. Each of the
 * two public button handlers copies HP from one DamageManager to the other and hides the outgoing
 * controls. It then places the Animation model on the outgoing form, fires an Animator trigger and
 * starts a coroutine. After 2 seconds that coroutine shows the target form, camera and controls
 * and retargets the minimap. Every per-player array is indexed by
 * GameManager.Instance.CurrentPlayer - 1, so players 1 to 3 use indices 0 to 2. Level 1 runs a
 * tutorial of arrows and button unlocks, and levels 3, 9 and 11 show an excavator arrow.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using HWRWeaponSystem;
using DG.Tweening;
using UnityEngine.UI;

public class Transformation : MonoBehaviour
{
    public GameObject boom;
    public GameObject excavatorbutton;
    public GameObject RebotButton;
    /// <summary>
    /// Robot forms, one per player, indexed by CurrentPlayer - 1 like the Animation, Jet, Ani and
    /// camera arrays.
    /// </summary>
    public GameObject[] Transformer;
    /// <summary>
    /// In-between models that are moved onto the outgoing form and stay visible while the 2-second
    /// conversion coroutines wait.
    /// </summary>
    public GameObject[] Animation;
    /// <summary>
    /// Forms shown by ConvertJet, placed JetOffset units above the robot's last position with the
    /// robot's rotation.
    /// </summary>
    public GameObject[] Jet;
    /// <summary>
    /// Vertical lift used in ConvertJet: with the robot at (10, 2, 4) and JetOffset 3, the jet
    /// appears at (10, 5, 4).
    /// </summary>
    public float JetOffset;
    public GameObject ExcavatorChild;
    /// <summary>
    /// Receive the "Frwd" trigger on robot-to-excavator and "Reverse" on the way back; must be
    /// index-aligned with Animation.
    /// </summary>
    public Animator[] Ani;
    public Sprite JetSprite, RobotSprite;
    /// <summary>
    /// Each group is shown or hidden by setting alpha, interactable and blocksRaycasts together, so
    /// a hidden group also stops catching touches.
    /// </summary>
    public CanvasGroup TransformerControls, JetControls;
    /// <summary>
    /// Each conversion copies one camera's position onto the other before swapping them, so the
    /// view continues from the same spot.
    /// </summary>
    public GameObject[] TransformerCamera;
    public GameObject l3collider;
    public GameObject[] JetCamera;
    public GameObject OrbitCameraButton;
    public GameObject FireButton;
    /// <summary>
    /// m_Target is pointed at whichever form is active at the end of each conversion.
    /// </summary>
    public bl_MiniMap Map;

    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject arrow4;

    public GameObject excavatorArrow;


    //FOR TUTORIAL DISABLE JOYSTICK AND CONTROLS
    public GameObject PlayerJoyStick;
    public GameObject PlayerFireButton;
    public GameObject ExcavatorFireButton;
    public GameObject RccLeftJoyStick;
    public GameObject RccRightJoyStick;
    public GameObject RCCgasBtn;
    public GameObject RCCbreakBtn;
    public GameObject RCCleft;
    public GameObject RCCright;
    /// <summary>
    /// Used by fixed index: 10 is the only button enabled during the level 1 tutorial, 1 is hidden
    /// on levels 3, 9 and 11, and 2, 3 and 4 are per-player buttons. On level 1 the array needs at
    /// least 11 entries.
    /// </summary>
    public Button[] DisableControlOfButtons;
    public GameObject controls_robot;



    //DAMAGE MANAGER

    public DamageManager Excavator_dm1, Excavator_dm2, Excavator_dm3;
    public DamageManager Robo_dm1, Robo_dm2, Robo_dm3;
    /// <summary>
    /// Each flag makes its tutorial step in level 1 run only the first time that conversion
    /// happens.
    /// </summary>
    public bool isRobotTOExcavatorTutorialComplete = false;
    public bool isExcavatortTORootTutorialComplete = false;

    /// <summary>
    /// Configures tutorial and level-specific controls from GameManager state, then schedules the
    /// excavator child to appear.
    /// </summary>
    void Start()
    {

        Debug.Log("Current Level is :::" + GameManager.Instance.CurrentLevel);
        if (GameManager.Instance.CurrentLevel == 1)
        {
            arrow1.SetActive(true);
            //DISABLE CONTROLS FOR TUTORIAL AS WE DID FOR OTHER CHARACETRS.
            for (int i = 0; i < DisableControlOfButtons.Length; i++)
            {
                DisableControlOfButtons[i].interactable = false;
            }


            // Re-enabled after the loop disables every button, so the order of these two steps
            // matters.
            DisableControlOfButtons[10].interactable = true;


        }

        if (GameManager.Instance.CurrentLevel == 3 || GameManager.Instance.CurrentLevel == 9 || GameManager.Instance.CurrentLevel == 11)
        {
            excavatorArrow.SetActive(true);
            //DISABLE JET FROM CONTROLS 

            DisableControlOfButtons[1].transform.gameObject.SetActive(false);
        }

        // Runs on every level; ActiveExcavator is called by name, so renaming that method breaks
        // this delayed call.
        Invoke("ActiveExcavator", 4f);
        if (GameManager.Instance.CurrentLevel == 1)
        {
            //TUTORIAL LEVEL DISABLE ALL CONTROLS NOT NEEDED

            PlayerJoyStick.GetComponent<CanvasGroup>().alpha = 0;
            PlayerJoyStick.GetComponent<CanvasGroup>().interactable = false;
            PlayerJoyStick.GetComponent<CanvasGroup>().blocksRaycasts = false;
            PlayerFireButton.GetComponent<CanvasGroup>().alpha = 0;
            PlayerFireButton.GetComponent<CanvasGroup>().interactable = false;
            PlayerFireButton.GetComponent<CanvasGroup>().blocksRaycasts = false;

            ExcavatorFireButton.GetComponent<CanvasGroup>().alpha = 0;
            ExcavatorFireButton.GetComponent<CanvasGroup>().interactable = false;
            ExcavatorFireButton.GetComponent<CanvasGroup>().blocksRaycasts = false;


            RccLeftJoyStick.GetComponent<CanvasGroup>().alpha = 0;
            RccLeftJoyStick.GetComponent<CanvasGroup>().interactable = false;
            RccLeftJoyStick.GetComponent<CanvasGroup>().blocksRaycasts = false;

            RccRightJoyStick.GetComponent<CanvasGroup>().alpha = 0;
            RccRightJoyStick.GetComponent<CanvasGroup>().interactable = false;
            RccRightJoyStick.GetComponent<CanvasGroup>().blocksRaycasts = false;

            // These fields are read through the Transformation found in the scene rather than
            // through this instance; with one instance in the scene they are the same objects.
            FindObjectOfType<Transformation>().RCCgasBtn.GetComponent<CanvasGroup>().alpha = 0;
            FindObjectOfType<Transformation>().RCCgasBtn.GetComponent<CanvasGroup>().interactable = false;
            FindObjectOfType<Transformation>().RCCgasBtn.GetComponent<CanvasGroup>().blocksRaycasts = false;

            FindObjectOfType<Transformation>().RCCbreakBtn.GetComponent<CanvasGroup>().alpha = 0;
            FindObjectOfType<Transformation>().RCCbreakBtn.GetComponent<CanvasGroup>().interactable = false;
            FindObjectOfType<Transformation>().RCCbreakBtn.GetComponent<CanvasGroup>().blocksRaycasts = false;

            FindObjectOfType<Transformation>().RCCleft.GetComponent<CanvasGroup>().alpha = 0;
            FindObjectOfType<Transformation>().RCCleft.GetComponent<CanvasGroup>().interactable = false;
            FindObjectOfType<Transformation>().RCCleft.GetComponent<CanvasGroup>().blocksRaycasts = false;

            FindObjectOfType<Transformation>().RCCright.GetComponent<CanvasGroup>().alpha = 0;
            FindObjectOfType<Transformation>().RCCright.GetComponent<CanvasGroup>().interactable = false;
            FindObjectOfType<Transformation>().RCCright.GetComponent<CanvasGroup>().blocksRaycasts = false;

        }




        // Shows only the button that matches the current player; any other player number shows
        // none of the three.
        if (GameManager.Instance.CurrentPlayer == 1)
        {
            DisableControlOfButtons[2].gameObject.SetActive(true);

        }
        else if (GameManager.Instance.CurrentPlayer == 2)
        {
            DisableControlOfButtons[3].gameObject.SetActive(true);

        }
        else if (GameManager.Instance.CurrentPlayer == 3)
        {
            DisableControlOfButtons[4].gameObject.SetActive(true);

        }
    }


    void ActiveExcavator()
    {

        Debug.Log("ActiveExcavator called ");
        ExcavatorChild.SetActive(true);
    }
    /// <summary>
    /// Used for the tutorial arrows: after the delay, the object is set active or inactive
    /// according to status.
    /// </summary>
    IEnumerator EnableDisableObject(GameObject obj, float delay, bool status)
    {
        yield return new WaitForSeconds(delay);

        obj.SetActive(status);

        StopCoroutine(EnableDisableObject(obj, delay, status));
    }
    /// <summary>
    /// Second half of excavatortorebot; while it waits 2 seconds, the Animation model playing
    /// "Reverse" is what the player sees.
    /// </summary>
    IEnumerator ConvertTransformer()
    {
        yield return new WaitForSeconds(2f);
        // The robot appears 5 units above the Animation model: a model at (10, 0, 4) puts the
        // robot at (10, 5, 4).
        Transformer[(GameManager.Instance.CurrentPlayer) - 1].transform.position = new Vector3(Animation[(GameManager.Instance.CurrentPlayer) - 1].transform.position.x, Animation[(GameManager.Instance.CurrentPlayer) - 1].transform.position.y + 5, Animation[(GameManager.Instance.CurrentPlayer) - 1].transform.position.z);
        excavatorbutton.SetActive(true);
        Transformer[(GameManager.Instance.CurrentPlayer) - 1].SetActive(true);
        Animation[(GameManager.Instance.CurrentPlayer) - 1].SetActive(false);
        TransformerCamera[(GameManager.Instance.CurrentPlayer) - 1].SetActive(true);
        // The robot camera takes the jet camera's position and local rotation before the jet
        // camera is turned off, so the view does not jump.
        TransformerCamera[(GameManager.Instance.CurrentPlayer) - 1].transform.position = JetCamera[(GameManager.Instance.CurrentPlayer) - 1].transform.position;
        TransformerCamera[(GameManager.Instance.CurrentPlayer) - 1].transform.localRotation = JetCamera[(GameManager.Instance.CurrentPlayer) - 1].transform.localRotation;
        // From here GameManager reports the robot form as active.
        GameManager.Instance.Jet = false;
        Map.m_Target = Transformer[(GameManager.Instance.CurrentPlayer) - 1];
        JetCamera[(GameManager.Instance.CurrentPlayer) - 1].SetActive(false);
        TransformerControls.alpha = 1;
        TransformerControls.interactable = true;
        TransformerControls.blocksRaycasts = true;
    }
    /// <summary>
    /// Second half of rebottoexcavator; it reads the robot's transform, which still holds its last
    /// position even though the robot was deactivated.
    /// </summary>
    IEnumerator ConvertJet()
    {
        yield return new WaitForSeconds(2f);
        Debug.Log("Position Changed---------");
        Jet[(GameManager.Instance.CurrentPlayer) - 1].transform.position = Transformer[(GameManager.Instance.CurrentPlayer) - 1].transform.position + (Vector3.up * JetOffset);
        Jet[(GameManager.Instance.CurrentPlayer) - 1].transform.rotation = Transformer[(GameManager.Instance.CurrentPlayer) - 1].transform.rotation;

        GameManager.Instance.Jet = true;
        RebotButton.SetActive(true);
        JetCamera[(GameManager.Instance.CurrentPlayer) - 1].SetActive(true);
        TransformerCamera[(GameManager.Instance.CurrentPlayer) - 1].SetActive(false);
        Map.m_Target = Jet[(GameManager.Instance.CurrentPlayer) - 1];
        Jet[(GameManager.Instance.CurrentPlayer) - 1].SetActive(true);
        // Hides the Animation model that rebottoexcavator showed, so only the jet remains.
        Animation[(GameManager.Instance.CurrentPlayer) - 1].SetActive(false);
        JetControls.alpha = 1;
        JetControls.interactable = true;
        JetControls.blocksRaycasts = true;
    }
    /// <summary>
    /// Button handler from robot to excavator: hides the robot, plays the forward animation and
    /// hands off to ConvertJet.
    /// </summary>
    public void rebottoexcavator()
    {
        Debug.Log("Robot to Excavator is called");

        GSF_GameController.instance.pickupbutton.SetActive(false);
        GameManager.Instance.Jet = true;
        Debug.Log("Firsr player is" + GameObject.FindGameObjectWithTag("Player").name);
        // Player 1 and player 2 use their own set, and any other value falls through to set 3.
        if (GameManager.Instance.CurrentPlayer == 1)
        {
            // The player's robot HP is copied into that player's excavator DamageManager.
            Excavator_dm1.HP = Robo_dm1.HP;

        }
        else if (GameManager.Instance.CurrentPlayer == 2)
        {
            Excavator_dm2.HP = Robo_dm2.HP;

        }

        else
        {
            Excavator_dm3.HP = Robo_dm3.HP;
        }
        // In the level 1 tutorial the block below hides this button again right away.
        FireButton.SetActive(true);
        excavatorbutton.SetActive(false);
        TransformerControls.alpha = 0;
        TransformerControls.interactable = false;
        TransformerControls.blocksRaycasts = false;
        Debug.Log("Player Index is ::::" + GameManager.Instance.CurrentPlayer);
        // Positions the jet camera at the robot camera now, so ConvertJet can enable it from the
        // same viewpoint.
        JetCamera[(GameManager.Instance.CurrentPlayer) - 1].transform.position = TransformerCamera[(GameManager.Instance.CurrentPlayer) - 1].transform.position;
        // The Animation model takes the robot's position and rotation before the robot is hidden,
        // so the swap happens in place.
        Animation[(GameManager.Instance.CurrentPlayer) - 1].transform.position = new Vector3(Transformer[(GameManager.Instance.CurrentPlayer) - 1].transform.position.x, Transformer[(GameManager.Instance.CurrentPlayer) - 1].transform.position.y, Transformer[(GameManager.Instance.CurrentPlayer) - 1].transform.position.z);
        Animation[(GameManager.Instance.CurrentPlayer) - 1].transform.rotation = Transformer[(GameManager.Instance.CurrentPlayer) - 1].transform.rotation;
        Animation[(GameManager.Instance.CurrentPlayer) - 1].SetActive(true);
        Ani[(GameManager.Instance.CurrentPlayer) - 1].SetTrigger("Frwd");
        Transformer[(GameManager.Instance.CurrentPlayer) - 1].SetActive(false);

        // First tutorial step: arrow1 is hidden, the fire and orbit buttons are held back, and
        // arrow2 appears 2 seconds later.
        if (GameManager.Instance.CurrentLevel == 1 && !isRobotTOExcavatorTutorialComplete)
        {
            arrow1.SetActive(false);
            FireButton.SetActive(false);
            isRobotTOExcavatorTutorialComplete = true;
            StartCoroutine(EnableDisableObject(arrow2, 2f, true));

            OrbitCameraButton.SetActive(false);
        }


        if (GameManager.Instance.CurrentLevel == 3 || GameManager.Instance.CurrentLevel == 9 || GameManager.Instance.CurrentLevel == 11)
        {
            excavatorArrow.SetActive(false);
            OrbitCameraButton.SetActive(true);
        }

        // Control resumes in ConvertJet after its 2-second wait.
        StartCoroutine(ConvertJet());
    }

    /// <summary>
    /// Button handler from excavator back to robot, mirroring rebottoexcavator and finishing in
    /// ConvertTransformer.
    /// </summary>
    public void excavatortorebot()
    {
        GSF_GameController.instance.pickupbutton.SetActive(false);

        if (GameManager.Instance.CurrentPlayer == 1)
        {
            // HP flows back into the player's robot, matching the source used in rebottoexcavator.
            Robo_dm1.HP = Excavator_dm1.HP;

        }
        else if (GameManager.Instance.CurrentPlayer == 2)
        {
            Robo_dm2.HP = Excavator_dm2.HP;

        }

        else
        {
            Robo_dm3.HP = Excavator_dm3.HP;
        }

        OrbitCameraButton.SetActive(false);
        FireButton.SetActive(false);
        JetControls.alpha = 0;
        JetControls.interactable = false;
        JetControls.blocksRaycasts = false;
        RebotButton.SetActive(false);
        GameManager.Instance.Jet = false;
        // Only the position is copied here, so the Animation model keeps whatever rotation it had.
        Animation[(GameManager.Instance.CurrentPlayer) - 1].transform.position = Jet[(GameManager.Instance.CurrentPlayer) - 1].transform.position;
        Animation[(GameManager.Instance.CurrentPlayer) - 1].SetActive(true);
        Jet[(GameManager.Instance.CurrentPlayer) - 1].SetActive(false);
        Ani[(GameManager.Instance.CurrentPlayer) - 1].SetTrigger("Reverse");

        // Second tutorial step: button 10 is locked, per-player buttons 2 to 4 are unlocked, and
        // arrow3 appears after 2 seconds.
        if (GameManager.Instance.CurrentLevel == 1 && !isExcavatortTORootTutorialComplete)
        {
            arrow2.SetActive(false);
            DisableControlOfButtons[10].interactable = false;
            DisableControlOfButtons[2].interactable = true;
            DisableControlOfButtons[3].interactable = true;
            DisableControlOfButtons[4].interactable = true;

            isExcavatortTORootTutorialComplete = true;
            StartCoroutine(EnableDisableObject(arrow3, 2f, true));
        }

        // ConvertTransformer then puts the robot 5 units above the Animation model.
        StartCoroutine(ConvertTransformer());
    }

}
