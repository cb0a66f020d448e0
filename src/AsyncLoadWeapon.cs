/*
 * The first time this object is enabled, it loads the prefab weapon/<object name> from Resources
 * and attaches it here with zero position and unit scale. Every renderer using a Mobile/Diffuse
 * shader gets a new Custom/WeaponBlinkSurface material that keeps its main texture. Those
 * materials are handed to the WeaponUIBlink on this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class AsyncLoadWeapon : MonoBehaviour {
	
	private GameObject g;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable() {
		// g keeps the instance, so later enables reuse it instead of loading again.
		if(g==null) {
			g = Instantiate(Resources.Load("weapon/"+gameObject.name)) as GameObject;
		    g.transform.parent = this.gameObject.transform;
		g.transform.localPosition = new Vector3(0, 0, 0);
		g.transform.localScale = new Vector3(1, 1, 1);
		
		Renderer[] renderers = g.GetComponentsInChildren<Renderer>();
		List<Material> mats = new List<Material>() ;
		
		foreach(Renderer r in renderers)
		{
			
			if(r.material.shader.name == "Mobile/Diffuse")
			{
				Debug.Log("r.name:"+r.gameObject.name);
				Material m = new Material(Shader.Find("Custom/WeaponBlinkSurface"));
				m.SetTexture("_MainTex",r.material.GetTexture("_MainTex"));
				r.material = m ;
				mats.Add(m) ;
			}
		}
			this.GetComponent<WeaponUIBlink>().mats = mats.ToArray();
		}
	}
}
