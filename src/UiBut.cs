/*
 * Makes a sprite object act as a button that answers only while the store manager's button layer
 * equals its ButtonLay. It swaps between its down and up sprites and fires an action on release.
 * The press is recorded in clickname, and the release must hit the same object, so dragging off
 * cancels the click. The action is picked by substrings of the object's name.
 */
using System;
using UnityEngine;

public class UiBut : MonoBehaviour
{
	private ManageStore Ms;
	public string downName = "";
	public string upName = "";
	public string clickname = "";
	private RaycastHit hitt = new RaycastHit ();
	/// <summary>
	/// Must equal ManageStore.GetButLay() for this button to react; while no StoreMan is found, the
	/// button reacts on any layer.
	/// </summary>
	public int ButtonLay = 1;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if (Ms == null) {
			GameObject storeMan = GameObject.Find ("StoreMan");
			if (storeMan != null) {
				Ms = storeMan.GetComponent<ManageStore> ();
			}
		}
		if (Ms != null && Ms.GetButLay () != ButtonLay) {
			return;
		}

		if (Input.GetMouseButtonDown (0)) {
			Camera uiCam = GameObject.Find ("uiCam").GetComponent<Camera> ();
			if (uiCam != null) {
				Ray ray = uiCam.ScreenPointToRay (Input.mousePosition);
				// The mask 1 << 8 limits hits to objects on layer 8.
				Physics.Raycast (ray, out hitt, Mathf.Infinity, 1 << 8);
				if (hitt.transform != null && hitt.transform.gameObject == gameObject) {
					clickname = hitt.transform.gameObject.name;
					showSprite (downName);
				} else {
					clickname = "";
					showSprite (upName);
				}
			}
		} else if (Input.GetMouseButtonUp (0)) {
			Camera uiCam = GameObject.Find ("uiCam").GetComponent<Camera> ();
			if (uiCam != null) {
				Ray ray = uiCam.ScreenPointToRay (Input.mousePosition);
				Physics.Raycast (ray, out hitt, Mathf.Infinity, 1 << 8);
				if (hitt.transform != null && hitt.transform.gameObject == gameObject) {
					showSprite (upName);
					string hitName = hitt.transform.gameObject.name;
					// If the press began elsewhere, clickname is empty, so the release only
					// restores the up sprite.
					if (clickname != hitName) {
						return;
					}
					// Names are matched by substring in this order, so the first pattern a name
					// contains wins.
					if (hitName.IndexOf ("s_ButGo") >= 0) {
						playSound ("buttonsound");
						Application.LoadLevel ("gameplay");
					} else if (hitName.IndexOf ("s_ButBuy1") >= 0) {
						GameObject.Find ("ManStore").GetComponent<StoreScript> ().DealBuy (1);
						playSound ("BuySound");
					} else if (hitName.IndexOf ("s_ButBuy2") >= 0) {
						GameObject.Find ("ManStore").GetComponent<StoreScript> ().DealBuy (2);
						playSound ("BuySound");
					} else if (hitName.IndexOf ("s_BuyButYes") >= 0 || hitName.IndexOf ("s_BuyButNo") >= 0) {
						return;
					} else if (hitName.IndexOf ("Fu_CancelBuy") >= 0) {
						playSound ("buttonsound");
						// Layer 3 here, and layer 1 for the life purchases, changes which buttons
						// respond from the next frame on.
						Ms.SetButLay (3);
						findPlayer ().OverGame ();
					} else if (hitName.IndexOf ("Fu_BuyButOne") >= 0) {
						playSound ("BuySound");
						Ms.SetButLay (1);
						findPlayer ().MStore.BuyOneLife ();
					} else if (hitName.IndexOf ("Fu_BuyButLarge") >= 0) {
						playSound ("BuySound");
						Ms.SetButLay (1);
						findPlayer ().MStore.BuyLargeLife ();
					} else if (hitName.IndexOf ("s_LifeButNo") >= 0) {
						playSound ("buttonsound");
						findPlayer ().OverGame ();
					} else if (hitName.IndexOf ("s_LifeButYes") >= 0) {
						playSound ("buttonsound");
						findPlayer ().GoldBuyLife ();
					} else if (hitName.IndexOf ("s_LifeNoMoneyBack") >= 0) {
						playSound ("buttonsound");
						findPlayer ().OverGame ();
					}
				}
			}
		}
	}

	void showSprite (string spriteName)
	{
		exSprite sprite = GetComponent<exSprite> ();
		// An empty name leaves the sprite as it is, and the atlas sprite is only reset when the
		// index changes.
		if (spriteName.Length > 0) {
			int index = sprite.atlas.GetIndexByName (spriteName);
			if (index != sprite.index) {
				sprite.SetSprite (sprite.atlas, index, false);
			}
		}
	}

	void playSound (string soundName)
	{
		if (staticSpeed.bSound) {
			GameObject.Find (soundName).audio.Play ();
		}
	}

	player findPlayer ()
	{
		return GameObject.Find ("player").GetComponent<player> ();
	}
}
