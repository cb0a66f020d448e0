/*
 * Reveals a UILabel's text one character at a time. Start takes the label's text unless ShowText
 * has already set it, and Update adds one character after each delay. finishLabel and isFinished
 * let callers skip or poll the reveal.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    UILabel mLabel;
    string mText;
    int mOffset = 0;
    float mNextChar = 0f;

    public int charsPerSecond = 40;

    void Start()
    {
        mLabel = GetComponent<UILabel>();
        // Text handed to ShowText before Start is kept.
        if (mText == null)
            mText = mLabel.text;
        mLabel.text = string.Empty;
    }

    void Update()
    {
        if (mLabel != null && mOffset < mText.Length && mNextChar <= Time.time)
        {
            charsPerSecond = Mathf.Max(1, charsPerSecond);
            float delay = 1f / charsPerSecond;
            char c = mText[mOffset];
            // The delay is 1/charsPerSecond, and four times longer after '.', a newline, '!' or
            // '?'. At 40 characters per second that is 0.025 s, or 0.1 s after those characters.
            if (c == '.' || c == '\n' || c == '!' || c == '?')
                delay *= 4f;
            mNextChar = Time.time + delay;
            mLabel.text = mText.Substring(0, ++mOffset);
        }
    }
    public void ShowText(string text)
    {
        mLabel = GetComponent<UILabel>();
        mLabel.supportEncoding = false;
        mLabel.symbolStyle = UIFont.SymbolStyle.None;

        mText = text;
        mOffset = 0;
        // Resetting mNextChar lets the next Update show the first character at once.
        mNextChar = 0;
    }
	
	public void finishLabel()
	{
		mLabel.text = mText;
		mOffset = mText.Length;
	}
	
	public bool isFinished()
	{
        if (mText != null)
        {
            return mOffset >= mText.Length;
        }
        return true;
	}
}
