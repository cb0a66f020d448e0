using UnityEngine;

/// <summary>
/// Shows a count label. A negative count hides the whole object, while zero is still shown.
/// </summary>
public class EuiqpItemNumController : MonoBehaviour {

    public UILabel label;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void setNum(int num)
    {
        if (num < 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
            label.text = num.ToString();
        }
    }
}
