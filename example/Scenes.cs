// The game's scenes, built in code as the editor's scene files would hold them: only the objects,
// fields, colliders, prefabs, blank placeholder textures, atlases and clip lengths the scripts use.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Set by the first Register call, so any later call returns at once and each scene name
	/// reaches Engine.AddScene a single time.
	/// </summary>
	static bool registered;

	public static void Register ()
	{
		if (registered) {
			return;
		}
		registered = true;
		// Names are passed exactly as written, case included ("logo" but "MainMenu"). The three
		// scenes built by OneButton differ only in their button's name.
		Engine.AddScene ("logo", Logo);
		Engine.AddScene ("MainMenu", MainMenu);
		Engine.AddScene ("gameplay", Gameplay);
		Engine.AddScene ("helpsce", () => OneButton ("HelpStart"));
		Engine.AddScene ("HelpHint", () => OneButton ("HelpReturn"));
		Engine.AddScene ("ZheRen", () => OneButton ("ZheButExit"));
		Engine.AddScene ("highScores", HighScores);
		Engine.AddScene ("samples", Samples);
	}

	// ---- building blocks ----

	static GameObject Obj (string name, float x, float y, Transform parent = null, float z = 0)
	{
		// The position is set before parenting, and assigning transform.parent keeps the world
		// position. So x, y and z are world coordinates even for children, and callers such as Row
		// add their offsets by hand.
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, z);
		if (parent != null) {
			go.transform.parent = parent;
			// A child starts on its parent's layer, so a Text under the layer-8 revive panel lands
			// on layer 8 too. Button and UiButton overwrite the layer afterwards.
			go.layer = parent.gameObject.layer;
		}
		return go;
	}

	/// <summary>
	/// A 1×1 texture that is told apart from the others only by its name.
	/// </summary>
	static Texture2D Tex (string name) { return new Texture2D (1, 1) { name = name }; }

	static Texture[] Texs (string name, int count)
	{
		Texture[] t = new Texture[count];
		// Names are numbered from 0: Texs ("run", 4) gives run0, run1, run2 and run3.
		for (int i = 0; i < count; i++) {
			t [i] = Tex (name + i);
		}
		return t;
	}

	static GameObject Quad (GameObject go, string texture)
	{
		// Each call makes its own material and texture, so no two quads share a sharedMaterial.
		go.AddComponent<MeshRenderer> ().sharedMaterial = new Material (Shader.Find ("Unlit")) { mainTexture = Tex (texture) };
		return go;
	}

	static BoxCollider Box (GameObject go, float w, float h, bool trigger = false)
	{
		BoxCollider b = go.AddComponent<BoxCollider> ();
		// The size is in the object's local units, so the transform's scale multiplies it. The
		// depth is fixed at 1.
		b.size = new Vector3 (w, h, 1);
		b.isTrigger = trigger;
		return b;
	}

	static exSprite Sprite (GameObject go, exAtlas atlas, string element)
	{
		exSprite s = go.AddComponent<exSprite> ();
		s.atlas = atlas;
		// An element missing from the atlas gives index -1. Button checks for that before it picks
		// its sprite names.
		s.index = atlas.GetIndexByName (element);
		return s;
	}

	static AudioSource Sound (string name, Transform parent = null)
	{
		// The object carries the sound's name and sits at the origin, under parent when one is
		// given.
		return Obj (name, 0, 0, parent).AddComponent<AudioSource> ();
	}

	static TextMesh Text (string name, Transform parent, float x, float y, string text = "")
	{
		// As with any Obj child, x and y are world coordinates, not offsets from the parent.
		TextMesh t = Obj (name, x, y, parent).AddComponent<TextMesh> ();
		t.text = text;
		return t;
	}

	static Camera Cam (string name, float size, bool main = true)
	{
		// z -10 is below every z the scenes use, the lowest being -9, so all of them lie ahead of
		// the camera along its default +z view.
		GameObject go = Obj (name, 0, 0, null, -10);
		if (main) {
			// Only a camera built with main true gets the tag. uiCam passes false, so Camera.main
			// keeps finding the first camera.
			go.tag = "MainCamera";
		}
		Camera c = go.AddComponent<Camera> ();
		// This is half the visible height in orthographic projection. 400 spans y -400..400, which
		// holds menu buttons placed up to y 330. 16.67 spans about -16.7..16.7 for gameplay, whose
		// spawns start above that at y 25.
		c.orthographicSize = size;
		return c;
	}

	static Animation Clips (GameObject go, params object[] namesAndLengths)
	{
		Animation a = go.AddComponent<Animation> ();
		// Arguments are read as name, length pairs, and a trailing name with no length is dropped.
		// For example, Clips (p, "leftToDie", 1f, "rightToDie", 1f) runs with i at 0 and 2 and
		// stops at 4.
		for (int i = 0; i + 1 < namesAndLengths.Length; i += 2) {
			Engine.AddClip (a, (string)namesAndLengths [i], System.Convert.ToSingle (namesAndLengths [i + 1]));
		}
		return a;
	}

	/// <summary>
	/// One atlas serves every button builder. Its element names come in _up/_down pairs, plus
	/// AdBanner.
	/// </summary>
	static readonly exAtlas ui = new exAtlas ("PlayBut_up", "PlayBut_down", "HelpBut_up", "HelpBut_down", "AboutBut_up",
		"AboutBut_down", "ExitBut_up", "ExitBut_down", "MoreBut_up", "MoreBut_down", "Sound_on", "Sound_off", "Button_up",
		"Button_down", "GiftBut_up", "GiftBut_down", "GiftGet_up", "GiftGet_down", "GiftExit_up", "GiftExit_down", "AdBanner");

	// A button on layer 9 that MenuBut handles, with its pressed and released sprites.
	static MenuBut Button (string name, float x, float y, float w, float h, Transform parent = null, int buttonLay = 1)
	{
		// With no parent, z is 0. With a parent, the button takes the parent's world z so that it
		// lies in that menu's plane.
		GameObject go = Obj (name, x, y, parent, parent == null ? 0 : parent.position.z);
		// Layer 9 replaces whatever layer Obj copied from the parent.
		go.layer = 9;
		Box (go, w, h);
		// A name with its own sprite pair keeps it, and every other name falls back to the Button
		// pair. "PlayBut" finds PlayBut_up and uses PlayBut_up and PlayBut_down; "ShareBut" gets
		// -1 and uses Button_up and Button_down.
		string sprite = ui.GetIndexByName (name + "_up") >= 0 ? name : "Button";
		Sprite (go, ui, sprite + "_up");
		MenuBut b = go.AddComponent<MenuBut> ();
		b.upName = sprite + "_up";
		b.downName = sprite + "_down";
		// Defaults to 1. The buttons of the game-over, pause and rate menus pass 3.
		b.ButtonLay = buttonLay;
		return b;
	}

	static MoMenuBut GiftButton (string name, float x, float y, Transform parent, string sprite, float scale)
	{
		// Unlike Button, no layer is set, so a gift button keeps the pack's layer from Obj. Its
		// sprite comes from the argument rather than from its name.
		GameObject go = Obj (name, x, y, parent, parent.position.z);
		// The box follows scale: 120×60 for the menu pack at 1, and 6×3 for the gameplay pack at
		// 0.05.
		Box (go, 120 * scale, 60 * scale);
		Sprite (go, ui, sprite + "_up");
		MoMenuBut b = go.AddComponent<MoMenuBut> ();
		b.upName = sprite + "_up";
		b.downName = sprite + "_down";
		return b;
	}

	// The gift pack popup: a random gift's counts and price, its mask, get and exit.
	static GameObject GiftPack (string name, string suffix, float scale)
	{
		// The pack sits at z -5 and is scaled as a whole. Its parts are placed at offsets already
		// multiplied by scale, so shieldCount is at x -2.5 when scale is 0.05.
		GameObject pack = Obj (name, 0, 0, null, -5);
		pack.transform.localScale = new Vector3 (scale, scale, 1);
		// The pack's numbers use their own atlas. The two count sprites start on "1y" and the
		// price on "2".
		exAtlas gifts = new exAtlas ("1y", "8y", "12y", "16y", "25y", "2", "8", "10", "15", "20", "0.1");
		RandomGift g = pack.AddComponent<RandomGift> ();
		g.mask = Quad (Obj ("mask", 0, 0, pack.transform), "mask");
		g.shieldCount = Sprite (Obj ("shieldCount", -50 * scale, 0, pack.transform), gifts, "1y");
		g.thunderCount = Sprite (Obj ("thunderCount", 50 * scale, 0, pack.transform), gifts, "1y");
		g.costRMB = Sprite (Obj ("costRMB", 0, -50 * scale, pack.transform), gifts, "2");
		// suffix keeps the two packs' button names apart: "" gives GiftGetBut in the main menu,
		// and "Sce" gives GiftGetButSce in gameplay.
		GiftButton ("GiftGetBut" + suffix, -60 * scale, -120 * scale, pack.transform, "GiftGet", scale);
		GiftButton ("GiftExitBut" + suffix, 150 * scale, 150 * scale, pack.transform, "GiftExit", scale);
		// Callers keep what Engine.Prefab returns, not the object built here.
		return Engine.Prefab (pack);
	}

	// The gift button: GiftMenu opens the pack at zPos on button layer 2.
	static GameObject GiftMenuButton (float x, float y, float z, float w, float h, GameObject pack, float zPos)
	{
		// This is built like Button but with GiftMenu and the fixed GiftBut sprites. Its z and
		// zPos are set separately: z 0 and zPos -5 in the main menu, z -8 and zPos -9 in gameplay.
		GameObject gift = Obj ("GiftBut", x, y, null, z);
		gift.layer = 9;
		Box (gift, w, h);
		Sprite (gift, ui, "GiftBut_up");
		GiftMenu gm = gift.AddComponent<GiftMenu> ();
		gm.upName = "GiftBut_up";
		gm.downName = "GiftBut_down";
		gm.zPos = zPos;
		gm.GiftPack = pack;
		return gift;
	}

	static void Sounds ()
	{
		// Each scene that calls this builds its own pair at the origin; OneButton, MainMenu and
		// Gameplay all do.
		Sound ("buttonsound");
		Sound ("BuySound");
	}

	// ---- scenes ----

	static void Logo ()
	{
		Cam ("Main Camera", 400);
		GameObject go = Obj ("logo", 0, 0);
		go.AddComponent<GUITexture> ();
		logo l = go.AddComponent<logo> ();
		l.speed = 0.01f;
		l.levelId = 1;
	}

	static void OneButton (string name)
	{
		// None of HelpStart, HelpReturn or ZheButExit has a sprite pair in ui, so all three scenes
		// show the Button_up and Button_down sprites.
		Cam ("Main Camera", 400);
		Button (name, 0, -300, 200, 80);
		Sounds ();
	}

	static void MainMenu ()
	{
		Camera cam = Cam ("Main Camera", 400);
		// StartGame sits on the main camera itself. Its fields are filled in below as each button
		// and prefab is made.
		StartGame sg = cam.gameObject.AddComponent<StartGame> ();
		cam.gameObject.AddComponent<gamead> ();
		// The store panel, on the uiCam's layer 8, after the camera whose StartGame makes StoreMan.
		Cam ("uiCam", 400, false);
		GameObject storePanel = Obj ("ManStore", 170, 0);
		StoreScript ss = storePanel.AddComponent<StoreScript> ();
		// These texts sit at world x 150 and 190, not at offsets from the panel's x 170, because
		// Obj places children in world coordinates.
		ss.SheldTxt = Text ("SheldTxt", storePanel.transform, 150, 100);
		ss.ThunderTxt = Text ("ThunderTxt", storePanel.transform, 150, 10);
		ss.LevelSheldTxt = Text ("LevelSheldTxt", storePanel.transform, 190, 100);
		ss.LevelThunderTxt = Text ("LevelThunderTxt", storePanel.transform, 190, 10);
		// The store's three buttons are UiBut objects on layer 8, each 100×60 with button layer 1.
		// Their z comes from the panel, which is at 0.
		UiButton ("s_ButBuy1", 170, 60, storePanel.transform, 1, 100, 60);
		UiButton ("s_ButBuy2", 170, -30, storePanel.transform, 1, 100, 60);
		UiButton ("s_ButGo", 170, -120, storePanel.transform, 1, 100, 60);
		// The five main buttons, each 160×70, alternate between x -300 and 300 and step down by
		// 90, from y 150 to -210.
		sg.PlayObj = Button ("PlayBut", -300, 150, 160, 70).gameObject;
		sg.HelpObj = Button ("HelpBut", 300, 60, 160, 70).gameObject;
		sg.AboutObj = Button ("AboutBut", -300, -30, 160, 70).gameObject;
		sg.MoreObj = Button ("MoreBut", 300, -120, 160, 70).gameObject;
		sg.ExitObj = Button ("ExitBut", -300, -210, 160, 70).gameObject;
		// A top row at y 330, spaced 120 apart, with FbLogoutBut alone at y 175. None of these has
		// its own sprite pair, so all use the Button sprites.
		Button ("ShareBut", -180, 330, 110, 60);
		Button ("ScoreBut", -60, 330, 110, 60);
		Button ("SubmitBut", 60, 330, 110, 60);
		Button ("FbLoginBut", 180, 330, 110, 60);
		Button ("FbLogoutBut", 180, 175, 110, 60);
		// The pack must exist before GiftMenuButton runs, because that method stores it in
		// GiftMenu.GiftPack.
		sg.GiftPack = GiftPack ("GiftPack", "", 1f);
		sg.GiftBut = GiftMenuButton (-400, -330, 0, 110, 60, sg.GiftPack, -5);
		// Only this gift button turns bShake off; the gameplay one keeps GiftMenu's own default.
		sg.GiftBut.GetComponent<GiftMenu> ().bShake = false;

		// This is built by hand rather than with Button because it needs SoundBut, and its up and
		// down sprites are Sound_on and Sound_off.
		GameObject sound = Obj ("SoundBut", 0, -330);
		sound.layer = 9;
		Box (sound, 110, 60);
		Sprite (sound, ui, "Sound_on");
		SoundBut sb = sound.AddComponent<SoundBut> ();
		sb.upName = "Sound_on";
		sb.downName = "Sound_off";
		// The music source is a separate object at the origin, not a child of the button.
		sb.mbackaudio = Sound ("music");
		sg.Soundbut = sound;
		Sounds ();

		GameObject store = Obj ("StoreObj", 0, 0);
		store.AddComponent<ManageStore> ();
		sg.StoreObj = Engine.Prefab (store);
		GameObject billing = Obj ("MMObj", 0, 0);
		billing.AddComponent<MMScript> ();
		sg.MMObj = Engine.Prefab (billing);

		// The check is by active object name, so loading this scene while an FbMan is found builds
		// no second one.
		if (GameObject.Find ("FbMan") == null) {
			// A scene holds empty text, not null, in a script's string fields.
			FbFun fb = Obj ("FbMan", 0, 0).AddComponent<FbFun> ();
			fb.FbUserId = fb.FbUserName = "";
		}
		// The same guard, by tag: adweb is built only when no active object carries that tag. The
		// tag is set right after creation so that a later check finds it.
		if (GameObject.FindGameObjectWithTag ("adweb") == null) {
			GameObject adweb = Obj ("adweb", 0, 0);
			adweb.tag = "adweb";
			ManageAd ma = adweb.AddComponent<ManageAd> ();
			// Fills every slot that ManageAd's LocalTex array already has, naming the textures
			// localad0, localad1 and so on. The array's length comes from ManageAd.
			for (int i = 0; i < ma.LocalTex.Length; i++) {
				ma.LocalTex [i] = Tex ("localad" + i);
			}
		}
		// The banner gets both a quad material with a "banner" texture and an exSprite showing
		// AdBanner. Its 400×60 box is on layer 9, the same layer as the buttons.
		GameObject banner = Quad (Obj ("AdBanner", 0, 240), "banner");
		banner.layer = 9;
		Box (banner, 400, 60);
		Sprite (banner, ui, "AdBanner");
		banner.AddComponent<AdClick> ();
	}

	static void HighScores ()
	{
		Cam ("Main Camera", 400);
		highScores hs = Obj ("highScores", 0, 0).AddComponent<highScores> ();
		// The two skins are told apart only by name.
		hs.skin1 = new GUISkin { name = "large" };
		hs.skin2 = new GUISkin { name = "small" };
		hs.namesSpace = 10;
	}

	static void Samples ()
	{
		// Uses the same 16.67 size as gameplay, so the samples are placed in gameplay-sized
		// coordinates.
		Camera cam = Cam ("Main Camera", 16.67f);
		cam.gameObject.AddComponent<SepiaToneEffect> ().shader = Shader.Find ("Hidden/Sepiatone Effect");
		cam.gameObject.AddComponent<TwirlEffect> ().shader = Shader.Find ("Hidden/Twirt Effect Shader");
		cam.gameObject.AddComponent<VortexEffect> ().shader = Shader.Find ("Hidden/Twist Effect");

		mainMenu mm = Obj ("mainMenu", 0, 0).AddComponent<mainMenu> ();
		mm.cam = cam;
		mm.url = "http://games.example/more";
		GameObject play = Quad (Obj ("play", -5, 10), "play");
		Box (play, 4, 2);
		// mainMenu gets the very material on the play quad. playTex is a second texture that only
		// shares its name.
		mm.playMaterial = play.renderer.sharedMaterial;
		mm.playTex = Tex ("play");
		mm.loading = Tex ("loading");
		// more and exit have boxes but no renderer. All three are 4×2 at y 10, at x -5, 0 and 5.
		Box (Obj ("more", 0, 10), 4, 2);
		Box (Obj ("exit", 5, 10), 4, 2);

		controlgame cg = Obj ("controlgame", 0, 0).AddComponent<controlgame> ();
		// Each array holds one Mover prefab, under the same field names that GameController fills
		// in Gameplay.
		cg.treeobjects = new[] { Mover ("tree", 0, 20) };
		cg.wolfobjects = new[] { Mover ("wolf", 0, 20) };
		cg.monkeyobjects = new[] { Mover ("monkey", 0, 20) };
		cg.yingobjects = new[] { Mover ("hawk", 0, 20) };
		cg.baowuobjects = new[] { Mover ("treasure", 0, 20) };

		iTweenPath path = Obj ("Path1", 0, 0).AddComponent<iTweenPath> ();
		path.pathName = "Path1";
		// Three nodes run from (-6,-8) up to (0,-4) and back down to (6,-8). MoveSample starts on
		// the first node.
		path.nodes = new List<Vector3> { new Vector3 (-6, -8, 0), new Vector3 (0, -4, 0), new Vector3 (6, -8, 0) };
		Obj ("MoveSample", -6, -8).AddComponent<MoveSample> ();
		Obj ("RotateSample", 0, 0).AddComponent<RotateSample> ();
		Obj ("SampleInfo", 0, 0).AddComponent<SampleInfo> ();

		GameObject hidden = Obj ("noSound", 0, -12);
		hidden.AddComponent<noSound> ();
		// Both signs are children placed at noSound's own world spot.
		Obj ("soundOnSign", 0, -12, hidden.transform);
		Obj ("soundOffSign", 0, -12, hidden.transform);
		Obj ("keeper", 0, 0).AddComponent<dontdestroy> ();
		// Built only when no active StoreMan is found. The new object is named StoreMan, so later
		// checks for that name find it.
		if (GameObject.Find ("StoreMan") == null) {
			Obj ("StoreMan", 0, 0).AddComponent<ManageStore> ();
		}
	}

	static GameObject Mover (string name, float x, float y)
	{
		// Each mover is a quad whose texture is named like the object, moved by treeTranslate and
		// turned into a prefab.
		GameObject go = Quad (Obj (name, x, y), name);
		go.AddComponent<treeTranslate> ();
		return Engine.Prefab (go);
	}

	// An enemy or pickup coming down the walls: a trigger box that scrolls with the world.
	static GameObject Falling (string name, float x, string tag = "Untagged")
	{
		// y 25 is above the top of gameplay's view at about 16.7, and z -5 is the player's plane.
		// The 2×2 box is a trigger.
		GameObject go = Quad (Obj (name, x, 25, null, -5), name);
		// "Untagged" is Unity's built-in tag. Enemies pass "enemy", and pickups keep the default.
		go.tag = tag;
		Box (go, 2, 2, true);
		return go;
	}

	static GameObject Effect (string name)
	{
		// An effect is only a named, empty object at the origin.
		return Engine.Prefab (Obj (name, 0, 0));
	}

	static RandItem Row (string name, Transform parent, float x, float y)
	{
		// The row takes the parent's z. Its parts are placed at world positions around x: number
		// at x-6, picture at x-4, name at x and score at x+5.
		GameObject row = Obj (name, x, y, parent, parent.position.z);
		RandItem item = row.AddComponent<RandItem> ();
		item.DefaultPic = Tex ("defaultProfile");
		item.ProfilePic = Quad (Obj ("ProfilePic", x - 4, y, row.transform), "defaultProfile");
		item.NoText = Text ("NoText", row.transform, x - 6, y).gameObject;
		item.NameText = Text ("NameText", row.transform, x, y).gameObject;
		item.ScoreText = Text ("ScoreText", row.transform, x + 5, y).gameObject;
		return item;
	}

	// The game-over menu: scores, again and menu, the "leader" area, the rank tip and the friends list.
	static GameObject PlayAgainMenu ()
	{
		// The menu sits at z -6. Its four texts step down by 2, from y 8 to y 2.
		GameObject menu = Obj ("playAgainMenu", 0, 0, null, -6);
		gameEndMenu end = menu.AddComponent<gameEndMenu> ();
		end.bestScoreTxtMesh = Text ("bestScore", menu.transform, 2, 8);
		end.currentScoreTxtMesh = Text ("currentScore", menu.transform, 2, 6);
		end.GoldTxtMesh = Text ("gold", menu.transform, 2, 4);
		end.TotalNum = Text ("total", menu.transform, 2, 2);
		Button ("AgainBut", -4, -2, 4, 2, menu.transform, 3);
		Button ("MenuBut", 4, -2, 4, 2, menu.transform, 3);
		// leader is a 6×2 box at z -9, nearer the camera than the rest of the menu, with no
		// renderer or script.
		Box (Obj ("leader", 0, 12, menu.transform, -9), 6, 2);

		GameObject tip = Obj ("FbTip", 0, -6, menu.transform, -6);
		ManaagFBTip t = tip.AddComponent<ManaagFBTip> ();
		t.LoginBut = Button ("LoginBut", 0, -6, 4, 2, tip.transform, 3).gameObject;
		t.InviteBut = Button ("InviteFriendBut", 5, -8, 4, 2, tip.transform, 3).gameObject;
		t.FriendBut = Button ("MoreFriendBut", -5, -8, 4, 2, tip.transform, 3).gameObject;
		t.Item1Obj = Row ("Item1", tip.transform, 0, -5).gameObject;
		t.Item2Obj = Row ("Item2", tip.transform, 0, -7).gameObject;
		t.PanelObj = Obj ("panel", 0, -6, tip.transform);
		t.Sep1Obj = Obj ("sep1", 0, -6, tip.transform);
		t.Sep2Obj = Obj ("sep2", 0, -7, tip.transform);

		GameObject list = Obj ("FriendsList", 0, 0, menu.transform, -5.5f);
		GameObject items = Obj ("itemMange", 0, 0, list.transform, -5.5f);
		// The list area is on layer 9 with an 8×10 box, the same layer that Button uses.
		items.layer = 9;
		Box (items, 8, 10);
		ManageItem mi = items.AddComponent<ManageItem> ();
		// The row is built as a child of items and passed through Engine.Prefab. ManageItem keeps
		// the result, and FirstPos marks y 3.
		mi.ItemObj = Engine.Prefab (Row ("friendRow", items.transform, 0, 0).gameObject);
		mi.FirstPos = Obj ("firstPos", 0, 3, list.transform).transform;
		mi.MyObj = Row ("myRow", list.transform, 0, -8).gameObject;
		mi.MyObj.SetActive (false);
		Button ("butback", -6, -12, 3, 2, list.transform, 3);
		Button ("butinvite", 0, -12, 3, 2, list.transform, 3);
		Button ("butchallege", 6, -12, 3, 2, list.transform, 3);
		return Engine.Prefab (menu);
	}

	// A revive panel with the texts fuhuo writes and its buttons on the uiCam's layer 8.
	static GameObject RevivePanel (string name, params string[] buttons)
	{
		// The panel is on layer 8 at z -7. Its Text children inherit layer 8 through Obj, and
		// UiButton sets layer 8 itself.
		GameObject panel = Obj (name, 0, 2, null, -7);
		panel.layer = 8;
		Text ("Percent", panel.transform, -2, 4);
		Text ("LeaveDis", panel.transform, 2, 4);
		for (int i = 0; i < buttons.Length; i++) {
			// Buttons step right by 5 from x -5: two buttons sit at -5 and 0, and three at -5, 0
			// and 5. All are at world y 0, while the panel is at y 2.
			UiButton (buttons [i], -5 + 5 * i, 0, panel.transform, 3);
		}
		return panel;
	}

	static UiBut UiButton (string name, float x, float y, Transform parent, int buttonLay, float w = 4, float h = 2)
	{
		// With no parent, z is -7. Unlike Button, every UiBut uses the shared Button sprites
		// whatever its name.
		GameObject go = Obj (name, x, y, parent, parent == null ? -7 : parent.position.z);
		go.layer = 8;
		Box (go, w, h);
		Sprite (go, ui, "Button_up");
		UiBut b = go.AddComponent<UiBut> ();
		b.upName = "Button_up";
		b.downName = "Button_down";
		b.ButtonLay = buttonLay;
		return b;
	}

	static void Gameplay ()
	{
		Camera cam = Cam ("Main Camera", 16.67f);
		gamead ad = cam.gameObject.AddComponent<gamead> ();
		Clips (cam.gameObject, "lightningShake", 1.5f);
		GrayscaleEffect gray = cam.gameObject.AddComponent<GrayscaleEffect> ();
		// gray is kept here and given to the player below as grayEffect.
		gray.shader = Shader.Find ("Hidden/Grayscale Effect");
		Cam ("uiCam", 16.67f, false);
		Obj ("staticSpeed", 0, 0).AddComponent<staticSpeed> ();
		Sounds ();
		Sound ("MagnetGet");

		// The spawner and what it sends down the walls.
		GameObject gcObj = Obj ("GameController", 0, 0);
		GameController gc = gcObj.AddComponent<GameController> ();
		// The left and right trees sit at x -9.5 and 9.5, the same x as the player's two walls.
		GameObject tree = Falling ("treeEnemy", -9.5f, "enemy");
		tree.AddComponent<treeTranslate> ();
		GameObject treeRight = Falling ("treeEnemy", 9.5f, "enemy");
		treeRight.AddComponent<treeTranslate> ();
		// wolfGroup is a plain quad with no box or tag; the wolf inside it is the tagged trigger.
		GameObject wolfGroup = Quad (Obj ("wolfGroup", 0, 25), "wolfGroup");
		wolfGroup.AddComponent<treeTranslate> ();
		GameObject wolf = Falling ("squarilEnemy", 0, "enemy");
		// Parenting keeps the wolf's world position, (0, 25, -5), inside the group.
		wolf.transform.parent = wolfGroup.transform;
		verticalMovementEnemy vm = wolf.AddComponent<verticalMovementEnemy> ();
		vm.moveMentSpeed = 8;
		vm.runAnimationTextureSpeed = 10;
		vm.runTextures = Texs ("wolfRun", 4);

		GameObject shuriken = Falling ("ninjaShuriken", 0, "enemy");
		shuriken.AddComponent<shurikenEnemy> ();
		GameObject banana = Falling ("ninjaShurikenBanana", 0, "enemy");
		banana.AddComponent<bananaenemy> ();
		GameObject climber = Falling ("ClimbEnemy", 9.5f, "enemy");
		// ClimbControl gets a prefab of the banana, while the banana built above also stays in the
		// scene.
		climber.AddComponent<ClimbControl> ().BanaObj = Engine.Prefab (banana);
		exSpriteAnimation throwAnim = climber.AddComponent<exSpriteAnimation> ();
		throwAnim.defaultAnimation = new exSpriteAnimClip { length = 0.4f };
		// With the exSpriteAnimation in this program, once PlayDefault is called, StartPush is
		// sent to the climber on the first frame past 0.3 s of the 0.4 s clip.
		throwAnim.defaultAnimation.events.Add (new KeyValuePair<float, string> (0.3f, "StartPush"));
		GameObject ninja = Falling ("ClimbEnemyNinja", -9.5f, "enemy");
		ninja.AddComponent<climbingEnemy> ().Shuriken = Engine.Prefab (shuriken);

		GameObject hawk = Falling ("beeEnemy", 6, "enemy");
		// Falling placed the hawk at y 25. Here it moves down to y 12, inside the view, keeping x
		// 6 and z -5.
		hawk.transform.position = new Vector3 (6, 12, -5);
		hawk.AddComponent<flyEnemyc> ();
		hawk.AddComponent<beeEnemy> ();

		// Pickups keep the Untagged default, unlike the enemies above.
		GameObject shield = Falling ("shieldPick", -9.5f);
		shield.AddComponent<treeTranslate> ();
		GameObject magnet = Falling ("MagnetBao", 9.5f);
		magnet.AddComponent<MagnetBao> ().GetPar = Effect ("magnetSpark");
		Obj ("mess", 9.5f, 25, magnet.transform);
		GameObject thunder = Falling ("DestroyPick", 9.5f);
		thunder.AddComponent<treeTranslate> ();

		GameObject coinPar = Obj ("coinPar", 0, 0);
		coinPar.AddComponent<GoldPar> ();
		Engine.Prefab (coinPar);
		GameObject coinSound = Obj ("coinSound", 0, 0);
		coinSound.AddComponent<AudioSource> ();
		Engine.Prefab (coinSound);
		GameObject line = Obj ("GoldLine", -8, 25);
		line.AddComponent<GoldType> ();
		GameObject block = Obj ("GoldBlock", 8, 25);
		block.AddComponent<GoldType> ();
		// Each group gets four coins. The line stacks them at local y 0, 3, 6 and 9. The block
		// uses i % 2 and i / 2 to fill a grid at (0,0), (2,0), (0,2) and (2,2).
		for (int i = 0; i < 4; i++) {
			foreach (GameObject group in new[] { line, block }) {
				GameObject coin = Falling ("GoldSp", 0);
				coin.transform.parent = group.transform;
				coin.transform.localPosition = group == line ? new Vector3 (0, 3 * i, 0) : new Vector3 (2 * (i % 2), 2 * (i / 2), 0);
				Gold g = coin.AddComponent<Gold> ();
				g.GetPar = coinPar;
				g.CoinSound = coinSound;
				coin.AddComponent<exSpriteAnimation> ().defaultAnimation = new exSpriteAnimClip { length = 0.5f };
				// Kinematic with no gravity, so physics never moves the coin, yet it still carries
				// a Rigidbody.
				Rigidbody rb = coin.AddComponent<Rigidbody> ();
				rb.useGravity = false;
				rb.isKinematic = true;
			}
		}
		gc.treeobjects = new[] { Engine.Prefab (tree), Engine.Prefab (treeRight) };
		gc.wolfobjects = new[] { Engine.Prefab (wolfGroup) };
		gc.monkeyobjects = new[] { Engine.Prefab (climber), Engine.Prefab (ninja) };
		gc.yingobjects = new[] { Engine.Prefab (hawk) };
		gc.baowuobjects = new[] { Engine.Prefab (shield), Engine.Prefab (magnet), Engine.Prefab (thunder) };
		// objects holds the scene-built originals, while the lists above hold prefabs made from
		// them.
		gc.objects = new[] { tree, treeRight, wolfGroup, climber, ninja, hawk };
		gc.GoldType = new[] { Engine.Prefab (line), Engine.Prefab (block) };

		// The runner, on the left wall; the jumps take it to the other wall, a power ends on the right one.
		GameObject p = Quad (Obj ("player", -9.5f, -8, null, -5), "run0");
		// A y scale of -6 mirrors the quad vertically.
		p.transform.localScale = new Vector3 (6, -6, 0.3f);
		Box (p, 1, 1, true);
		// FreezeAll keeps physics from moving or turning the player; only transform changes and
		// clips move it.
		p.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		Animation clips = Clips (p, "leftToDie", 1f, "rightToDie", 1f);
		Vector3 left = new Vector3 (-9.5f, -8, -5), right = new Vector3 (9.5f, -8, -5);
		Engine.AddClip (clips, "leftToRightJump", 0.4f, right);
		Engine.AddClip (clips, "rightToLeftJump", 0.4f, left);
		for (int i = 1; i <= 3; i++) {
			Engine.AddClip (clips, "powerAnimation" + i, 0.5f, right);
		}
		player pl = p.AddComponent<player> ();
		pl.animSpeed = 1;
		pl.runAnimationTextureSpeed = 10;
		pl.runTextures = Texs ("run", 4);
		pl.jumpTextures = Texs ("jump", 6);
		pl.fallTextures = Texs ("fall", 4);
		pl.powerAnimationTextures1 = Texs ("powerWolf", 4);
		pl.powerAnimationTextures2 = Texs ("powerHawk", 5);
		pl.powerAnimationTextures3 = Texs ("powerMonkey", 6);
		GameObject sounds = Obj ("playerSounds", 0, 0);
		// Every public AudioSource field of player gets its own source, an object named after the
		// field under playerSounds. A new sound field is therefore filled without changing this
		// code.
		foreach (FieldInfo f in typeof (player).GetFields ()) {
			if (f.FieldType == typeof (AudioSource)) {
				f.SetValue (pl, Sound (f.Name, sounds.transform));
			}
		}
		pl.grayEffect = gray;
		pl.rollpar = Obj ("rollpar", 0, 0, p.transform);
		pl.changepar = Obj ("changepar", 0, 0, p.transform);
		pl.nadopar = Obj ("nadopar", 0, 0, p.transform);
		pl.DestroyPar = Obj ("DestroyPar", 0, 0, p.transform);
		pl.DestroyDisPar = Obj ("DestroyDisPar", 0, 0);
		// DestroyDisPar and ParLightStrike are not under the player. DestroyDisPar and MagnetPar
		// start hidden.
		pl.DestroyDisPar.SetActive (false);
		pl.MagnetPar = Obj ("MagnetPar", 0, 0, p.transform);
		pl.MagnetPar.SetActive (false);
		pl.ParLightStrike = Obj ("ParLightStrike", 0, 0);
		// The shield sits at z -6, nearer the camera than the player at -5, and starts hidden.
		GameObject shieldObj = Quad (Obj ("shield", -9.5f, -8, p.transform, -6), "shield");
		shieldObj.AddComponent<shildrotate> ();
		shieldObj.AddComponent<shieldPosition> ().target = p.transform;
		shieldObj.SetActive (false);
		pl.shiledObj = shieldObj;
		pl.DustObj = Obj ("dust", -9.5f, -9, p.transform);
		pl.DustObj.AddComponent<ParticleEmitter> ();
		pl.particleEfects = new[] { Effect ("treeBurst"), Effect ("animalBurst"), Effect ("fx2"), Effect ("fx3"), Effect ("deathBurst"), Effect ("jumpDust") };
		exAtlas items = new exAtlas ("s_items_hawk", "s_items_gorilla", "s_items_wolf");
		pl.powerObjs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// The icons sit at x -8, -6 and -4 along y 14, each starting on s_items_hawk.
			pl.powerObjs [i] = Obj ("powerIcon" + i, -8 + 2 * i, 14);
			Sprite (pl.powerObjs [i], items, "s_items_hawk");
		}
		exAtlas miles = new exAtlas ("s_milestone500", "s_milestone1000", "s_milestone3000", "s_milestone5000", "s_milestone7000", "s_milestone10000");
		pl.DistanceObj = Obj ("milestone", 0, 6);
		Sprite (pl.DistanceObj, miles, "s_milestone500");
		Clips (pl.DistanceObj, "milestoneShow", 1f);
		pl.DisParticle = Obj ("milestoneSpark", 0, 6);
		pl.NewRecordObj = Obj ("newRecord", 0, 4);
		pl.NewRecParObj = Effect ("newRecordSpark");

		GameObject hud = Obj ("hud", 0, 0, null, -8);
		pl.GoldNum = Text ("GoldNum", hud.transform, -6, 15);
		pl.ShildNum = Text ("ShildNum", hud.transform, 4, -14);
		pl.ThunderNum = Text ("ThunderNum", hud.transform, 8, -14);
		pl.PauseBut = Button ("PPauseBut", 8, 15, 3, 2, hud.transform).gameObject;
		pl.SheldBut = Button ("ShildBut", 4, -12, 3, 2, hud.transform).gameObject;
		pl.ThunderBut = Button ("ThunderBut", 8, -12, 3, 2, hud.transform).gameObject;
		GameObject pause = Obj ("PauseMenu", 0, 0, null, -8);
		Clips (pause, "pauseIn", 0.5f);
		Button ("PResumeBut", 0, 4, 6, 2, pause.transform, 3);
		Button ("PReplayBut", 0, 0, 6, 2, pause.transform, 3);
		Button ("PMenuBut", 0, -4, 6, 2, pause.transform, 3);
		// Hiding the menu after its buttons are built hides them with it.
		pause.SetActive (false);
		pl.PauseMenu = pause;
		// A second gift pack, at scale 0.05 with suffix Sce. Its button sits at z -8 with zPos -9.
		pl.GiftBut = GiftMenuButton (-2, 15, -8, 3, 2, GiftPack ("GiftPackSce", "Sce", 0.05f), -9);
		pl.playAgainMenu = PlayAgainMenu ();
		GameObject rate = Obj ("RatePanel", 0, 0, null, -8);
		Button ("yesbutton", -3, 0, 4, 2, rate.transform, 3);
		Button ("nobutton", 3, 0, 4, 2, rate.transform, 3);
		rate.SetActive (false);
		pl.RatePanel = rate;

		// The walls, which wrap and start rounds of gold.
		pl.boundarr = new newBoundGenerator[2];
		for (int i = 0; i < 2; i++) {
			// The wall centres are 75 apart, equal to their y scale, at z 2, behind the play
			// plane. Both walls get the same spawner, gc.
			GameObject wall = Quad (Obj ("bound" + i, 0, 75 * i, null, 2), "wall");
			wall.transform.localScale = new Vector3 (20, 75, 1);
			wall.AddComponent<scrollWAll> ().uvAnimationRate = new Vector2 (0, 1);
			pl.boundarr [i] = wall.AddComponent<newBoundGenerator> ();
			pl.boundarr [i].Gc = gc;
		}

		GameObject score = Quad (Obj ("score", 0, 14, null, -8), "digits");
		score.AddComponent<TextMesh> ();
		scoreDisplayer sd = score.AddComponent<scoreDisplayer> ();
		// backObj sits at z -7, behind the score at -8.
		sd.backObj = Obj ("scoreBack", 0, 14, null, -7);
		sd.incrementSpeed = 30;

		// The revive offer.
		fuhuo fh = Obj ("SceStore", 0, 0).AddComponent<fuhuo> ();
		// FuhoPanel gets two buttons and FuhoOnePanel gets three.
		fh.FuhoObj = RevivePanel ("FuhoPanel", "Fu_BuyButLarge", "Fu_CancelBuy");
		fh.FuhoOneObj = RevivePanel ("FuhoOnePanel", "Fu_BuyButOne", "Fu_CancelBuy", "s_LifeButNo");
		fh.GoldDis = Obj ("GoldDis", -6, 13);
		fh.TotalGold = Obj ("TotalGold", 0, 0);

		// The scenery of a run.
		GameObject back = Quad (Obj ("background", 0, 0, null, 8), "sky");
		back.transform.localScale = new Vector3 (30, 40, 1);
		back.AddComponent<backGroundTranslate> ().speed = -0.05f;
		Quad (Obj ("cloud", 10, 10, null, 7), "cloud").AddComponent<movecloudc> ().speed = -2;
		GameObject fog = Quad (Obj ("fog", 0, 12, null, -4), "fog");
		fog.AddComponent<decreaseAlpha> ().PlayerTransform = p.transform;
		GameObject glow = Quad (Obj ("glow", 0, 6, null, 1), "glow");
		loopScale ls = glow.AddComponent<loopScale> ();
		ls.speed = 2;
		ls.scale = new Vector3 (2, 2, 2);
		Quad (Obj ("sun", 6, 13, null, 7), "sun").AddComponent<simpleRotate> ().speedDir = new Vector3 (0, 0, 30);
		GameObject indicator = Quad (Obj ("powerIndicator", -8, 12, null, -8), "power");
		powerIndicatorItem pi = indicator.AddComponent<powerIndicatorItem> ();
		// The back part is a child at the indicator's own world position. Renderers are added to
		// it and to powerBack2.
		pi.backGround = Obj ("powerBack", -8, 12, indicator.transform).transform;
		pi.backGroundRender = pi.backGround.gameObject.AddComponent<MeshRenderer> ();
		pi.backGroundRender2 = Obj ("powerBack2", -8, 12, indicator.transform).AddComponent<MeshRenderer> ();
		pi.mat = indicator.renderer.material;
		pi.target = new Vector3 (1, 1, 1);
		pi.speed = 3;
		Obj ("powerDisplayer", -8, 12).AddComponent<powerDisplayer> ();
	}
}
