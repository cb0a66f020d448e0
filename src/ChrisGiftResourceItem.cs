using UnityEngine;

public class ChrisGiftResourceItem : MonoBehaviour
{
    public UILabel num;
    public UISprite sprite;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setResource(string name, int num)
    {
        sprite.spriteName = name;
        // Count shown as "*" plus the number, for example "*3".
        this.num.text = "*" + num.ToString();
    }
}
