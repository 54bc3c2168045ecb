/*
 * Maps three tk2d buttons to answer indices 0, 1 and 2 and hands each click to DancerControl for
 * judging. A click stores its index in ButtonNum. Once isStart is true, the click starts
 * ButtonClickEarly while isChange is true. Otherwise it starts ButtonClickRight when the index
 * equals DifferentActDancer, and ButtonClickWrong when it does not. The red handler plays
 * rightSound or wrongSound to match the outcome, while green and blue play the generic button
 * sound before judging.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {
    public tk2dUIItem RedButton;
    public tk2dUIItem GreenButton;
    public tk2dUIItem BlueButton;
    public AudioClip rightSound;
    public AudioClip wrongSound;
    /// <summary>
    /// Assigned in Awake, so the last ButtonControl to wake is the one other scripts reach through
    /// this field.
    /// </summary>
    public static ButtonControl Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Paired with the removals in OnDisable, so re-enabling the object never attaches a handler
    /// twice.
    /// </summary>
    void OnEnable()
    {
        RedButton.OnClick += RedButtonClick;
        GreenButton.OnClick += GreenButtonClick;
        BlueButton.OnClick += BlueButtonClick;
    }

    void OnDisable()
    {
        RedButton.OnClick -= RedButtonClick;
        GreenButton.OnClick -= GreenButtonClick;
        BlueButton.OnClick -= BlueButtonClick;
    }

    void RedButtonClick()
    {
        // ButtonNum is written before the isStart check, so even a click before the round starts
        // overwrites it.
        DancerControl.instance.ButtonNum = 0;
        if (DancerControl.instance.isStart)
        {
            if (!DancerControl.instance.isChange)
            {
                if (DancerControl.instance.DifferentActDancer == 0)
                {
                    // The judging coroutines run on this component, so deactivating its GameObject
                    // stops any of them still running.
                    StartCoroutine(DancerControl.instance.ButtonClickRight());
                    SoundManager.instance.PlayAudioClip(rightSound);
                }
                else
                {
                    StartCoroutine(DancerControl.instance.ButtonClickWrong());
                    SoundManager.instance.PlayAudioClip(wrongSound);
                }
            }
            else
            {
                StartCoroutine(DancerControl.instance.ButtonClickEarly());
                SoundManager.instance.PlayAudioClip(wrongSound);
            }
        }
        else
        {
            return;
        }
    }

    void GreenButtonClick()
    {
        DancerControl.instance.ButtonNum = 1;
        SoundManager.instance.PlayButtonSound();
        if (DancerControl.instance.isStart)
        {
            if (!DancerControl.instance.isChange)
            {
                if (DancerControl.instance.DifferentActDancer == 1)
                {
                    StartCoroutine(DancerControl.instance.ButtonClickRight());
                }
                else
                {
                    StartCoroutine(DancerControl.instance.ButtonClickWrong());
                }
            }
            else
            {
                StartCoroutine(DancerControl.instance.ButtonClickEarly());
            }
        }
        else
        {
            return;
        }
    }

    void BlueButtonClick()
    {
        SoundManager.instance.PlayButtonSound();
        DancerControl.instance.ButtonNum = 2;
        if (DancerControl.instance.isStart)
        {
            if (!DancerControl.instance.isChange)
            {
                if (DancerControl.instance.DifferentActDancer == 2)
                {
                    StartCoroutine(DancerControl.instance.ButtonClickRight());
                }
                else
                {
                    StartCoroutine(DancerControl.instance.ButtonClickWrong());
                }
            }
            else
            {
                StartCoroutine(DancerControl.instance.ButtonClickEarly());
            }
        }
        else
        {
            return;
        }
    }


}
