/*
 * At start, copies a non-empty imsi into the shared GameSetting and mirrors its isMM201501 flag.
 * When test is ticked, Update parses colorString once into color as four comma-separated integers,
 * each divided by 256, and then clears test.
 */
using UnityEngine;

public class TestMission : MonoBehaviour
{
	public bool test;
	public int index;
	public bool isMM201501;
	public string imsi;
	// Use this for initialization
	void Start ()
	{
		if (imsi.Length > 0) {
			GameSetting.GetInstance().IMSI=imsi;
		}
		isMM201501 = GameSetting.GetInstance().isMM201501;
	}
	public Color color;
	public string colorString;
	// Update is called once per frame
	void Update ()
	{
		if (this.test) {
			string[] colorStr = colorString.Split(new string[]{","}, System.StringSplitOptions.None);
			if(colorStr.Length == 4){
				color.r = int.Parse(colorStr[0]) / 256F;
				color.g = int.Parse(colorStr[1]) / 256F;
				color.b = int.Parse(colorStr[2]) / 256F;
				color.a = int.Parse(colorStr[3]) / 256F;
			}
			
			this.test = false;
			
		}
	}
}
