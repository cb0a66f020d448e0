/*
 * Pulses this button while the player's hp is below 30 and its SnipUIItemSlot reports itemEable.
 * An iTween grows the button to 1.2 in 0.3 s and then shrinks it back in 0.3 s. isAniming blocks a
 * new pulse until both steps finish, so a low hp keeps it pulsing.
 */
using UnityEngine;

public class CheckHealthRecoverBtn : MonoBehaviour
{
    public IPlayerState iPlayerState;
    public bool isAniming = false;
    // Use this for initialization
    void Start()
    {
        isAniming = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isAniming)
            if (iPlayerState.getHp() < 30 && GetComponent<SnipUIItemSlot>().itemEable)
            {
                isAniming = true;
                // The oncomplete handlers are looked up by string, so renaming OnV1Complete or
                // OnV2Complete breaks the chain and leaves isAniming stuck true.
                iTween.ScaleTo(gameObject, iTween.Hash(
                    "x", 1.2F,
                    "y", 1.2F,
                    "z", 1.0F,
                    "time", 0.3f,
                    "easetype", iTween.EaseType.easeInOutQuart,
                    "oncomplete", "OnV1Complete",
                    "oncompletetarget", gameObject)
                    );
            }
    }
    public void OnV1Complete()
    {
        iTween.ScaleTo(gameObject, iTween.Hash(
            "x", 1F,
            "y", 1F,
            "z", 1.0F,
            "time", 0.3f,
            "easetype", iTween.EaseType.easeInQuart,
            "oncomplete", "OnV2Complete",
            "oncompletetarget", gameObject)
            );
    }
    public void OnV2Complete()
    {
        isAniming = false;
    }
}
