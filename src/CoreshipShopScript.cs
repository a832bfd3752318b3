/*
 * Runs the coreship upgrade shop. It holds credits, main weapon and hull levels and a table of
 * frames, saves each change through SecurePlayerPrefs with one shared passkey, and redraws the
 * shop's Text labels. Awake builds the fixed price tables first and then loads saved values,
 * because loading frame data sizes itself from the frame table. Button handlers change state, save
 * it and then call RefreshData, which is the one place the display is derived. Frame ownership is
 * kept as one status character per frame, joined into a single saved string.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoreshipShopScript : MonoBehaviour {
    
	//Credit bank
	private int credits;

    //Hull structure
	private int hpLevel;
	/// <summary>
	/// One hull tier: its display name and the credit price paid to reach it; its index in hp is
	/// the tier level.
	/// </summary>
	struct HPStruct {
		internal string name;
		internal int cost;
	}
	private HPStruct[] hp;
	
	//Main Weapon
	private int weaponMainLevel;
	private int weaponLeftSide;
	private int weaponRightSide;
	
	//Weapon Fire control
	struct FCStruct {
		internal string name;
		internal int cost;
	}
	
	//Weapon
	struct WeaponStruct {
		internal string name;
		internal int cost;
	}
	/// <summary>
	/// Main weapon tiers indexed by weaponMainLevel; entry 0 costs nothing and is the starting
	/// weapon.
	/// </summary>
	private WeaponStruct[] weapon;
		
	public GameObject GUIShopScreen;
	
	public GameObject GUICredits;
	
	//Tabs

	public GameObject screenCoreship;
	public GameObject screenFrames;

	enum TabScreen {core,frame,weapon,armor,fire};
	TabScreen tabScreen;
	
	//Coreship GUI Text

	public GameObject coreshipData;
	
	public GameObject GUIMainWeaponName;
	public GameObject GUIMainWeaponUpgCost;
	public GameObject GUIMainWeaponLevel;
	
	public GameObject GUIHPName;
	public GameObject GUIHPUpgCost;
	public GameObject GUIHPLevel;

	//Coreship Frame GUI Text
    //Frame
	public GameObject GUIFrameName;
	public GameObject GUIFrameDescription;
	public GameObject GUIFrameCost;
	public GameObject GUIButtonTextFrameBuyEquip;
	public GameObject GUIFrameSelected;
	public GameObject GUIFrameNumber;
	
	public GameObject GUIFrameBuyConfirmation;
	public GameObject GUIFrameEquipped;

	/// <summary>
	/// Preview ship whose CoreshipScript is switched between modes, and under which the frame
	/// preview is parented.
	/// </summary>
	public GameObject CoreshipDummy;
	/// <summary>
	/// Preview frame instance; null tells RefreshData to load and spawn the prefab for the selected
	/// frame.
	/// </summary>
	public GameObject FrameDummy;
	
	public GameObject GUIFrameLock;
	public GameObject GUIFrameLockText;

	/// <summary>
	/// worldLock is the world number whose "World N" key must exist before the frame can be bought;
	/// -1 shows a coming-soon lock.
	/// </summary>
	struct FrameStruct {
		internal string name;
		internal string description;
		internal int worldLock;
		internal int cost;
		internal bool mode2;
	}
	private FrameStruct[] frame;
	
	private int numberOfFrameTypes;
	private int currentFrameSelected;
	/// <summary>
	/// Index of the equipped frame, or -1 for none.
	/// </summary>
	private int frameEquipped;
	/// <summary>
	/// frameData is the saved string and frameDataArray the same statuses split one per frame;
	/// SavePrefsFrameData rebuilds the first from the second.
	/// </summary>
	private string frameData;
	private string[] frameDataArray;

    public GameObject soundBox;
    public AudioClip upgradeSoundOk;
    public AudioClip upgradeSoundNotOk;

    /// <summary>
    /// Only core and frame are assigned in the code shown, and every value other than core is
    /// reported as "frame".
    /// </summary>
    public string GetTabScreen() {
		if (tabScreen == TabScreen.core)
			return "core";
		else return "frame";
		
	}
	
	void Awake(){

		// Set before LoadEquipment, so a save with no frameEquipped key keeps -1, meaning no
		// frame.
		frameEquipped = -1;
		
		tabScreen = TabScreen.core;
		
		// Must run before LoadEquipment, because LoadPrefsFrameData reads frame.Length.
		BuildStore();
		
		LoadEquipment();
		
		currentFrameSelected = 0;

	}
	
    public void ShowGUI() {
		GUIShopScreen.SetActive(true);
	}
	public void HideGUI() {
		GUIShopScreen.SetActive(false);
	}
	
	public void RefreshData() {
		GUICredits.GetComponent<Text>().text = GetCredits();
		
		GUIMainWeaponName.GetComponent<Text>().text = GetMainWeaponCurrentName();
		GUIMainWeaponUpgCost.GetComponent<Text>().text = GetMainWeaponUpgradeCost();
		
		GUIMainWeaponLevel.GetComponent<Text>().text = GetMainWeaponCurrentLevel();
		
		GUIHPName.GetComponent<Text>().text = GetHPCurrentName();
		GUIHPUpgCost.GetComponent<Text>().text = GetHPUpgradeCost();

		GUIHPLevel.GetComponent<Text>().text = GetHPCurrentLevel();
	
		if (frameEquipped == -1)
			GUIFrameEquipped.GetComponent<Text>().text = "None";
		else
			GUIFrameEquipped.GetComponent<Text>().text = GetFrameTypeName(frameEquipped);
		
		
		if (tabScreen == TabScreen.core) {
		}

		if (tabScreen == TabScreen.frame) {
			GUIFrameName.GetComponent<Text>().text = GetFrameTypeName(currentFrameSelected);
			GUIFrameDescription.GetComponent<Text>().text = GetFrameTypeDescription(currentFrameSelected);
			// Shows a 1-based position; for example, index 0 of 8 frames gives "1/8".
			GUIFrameNumber.GetComponent<Text>().text = (currentFrameSelected+1).ToString() + "/" + frame.Length.ToString();
			// BuildStore sets mode2 to true for every frame, so with the table shown the preview
			// always switches to mode 2.
			if (frame[currentFrameSelected].mode2)
				CoreshipDummy.GetComponent<CoreshipScript>().ChangeToMode2();
			else
				CoreshipDummy.GetComponent<CoreshipScript>().ChangeToMode1();
				
			// Spawns the preview only when none exists and a prefab named Frame plus the index is
			// found in Resources; the arrow handlers clear FrameDummy so the next refresh loads
			// the new frame.
			if ((FrameDummy == null) && (Resources.Load <GameObject>("Player Frames/Frame" + currentFrameSelected.ToString()) != null)){
				FrameDummy = Instantiate(Resources.Load <GameObject>("Player Frames/Frame" + currentFrameSelected.ToString()), CoreshipDummy.transform.position, CoreshipDummy.transform.rotation);
				FrameDummy.transform.parent = CoreshipDummy.transform;
			}

			//a = Not Purchased
			//b = Purchased
			//c = Buy Confirmed

			switch (frameDataArray[currentFrameSelected]) {
			case "a":
				// A frame can be bought only once the save holds a key for its unlock world;
				// otherwise the lock overlay shows and the buy label turns gray.
				if (SecurePlayerPrefs.HasKey("World "+frame[currentFrameSelected].worldLock)) {
					GUIFrameLock.SetActive(false);
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().text = "BUY";
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().color = Color.green;
					GUIFrameCost.GetComponent<Text>().text = GetFrameTypeCost(currentFrameSelected);
				} else {
					GUIFrameLock.SetActive(true);
					if (frame[currentFrameSelected].worldLock == -1)
						GUIFrameLockText.GetComponent<Text>().text = "Coming Soon! ";
					else
						GUIFrameLockText.GetComponent<Text>().text = "Unlock\n World "+frame[currentFrameSelected].worldLock;
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().text = "BUY";
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().color = Color.gray;
					GUIFrameCost.GetComponent<Text>().text = GetFrameTypeCost(currentFrameSelected);
				}
				break;
			case "b":
				GUIFrameLock.SetActive(false);
				if (currentFrameSelected == frameEquipped) {
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().text = "Selected";
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().color = Color.yellow;
				}
				else {
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().text = "Select";
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().color = Color.green;					
				}
				GUIFrameCost.GetComponent<Text>().text = GetFrameTypeCost(currentFrameSelected);
				break;
			// A confirmed purchase is turned into "b" and saved here, so it is drawn as an owned
			// frame from then on.
			case "c":
				frameDataArray[currentFrameSelected] = "b";
				SavePrefsFrameData();
				if (currentFrameSelected == frameEquipped) {
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().text = "Selected";
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().color = Color.yellow;
				}
				else {
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().text = "Select";
					GUIButtonTextFrameBuyEquip.GetComponent<Text>().color = Color.green;				
				}
				
				GUIFrameCost.GetComponent<Text>().text = GetFrameTypeCost(currentFrameSelected);
				
				break;
			// Any other character, such as one from a damaged save, is shown on the button as an
			// error.
			default:
				GUIButtonTextFrameBuyEquip.GetComponent<Text>().text = "Error: " + frameDataArray[currentFrameSelected];
				break;
			}
			
		}
	}
	
	public void AddCredits(int value) {
		credits = credits + value;
		SavePrefs("credits",credits.ToString());
	}
	
	private string GetCredits() {
		return credits.ToString();
	}
	
	private string GetMainWeaponCurrentLevel() {
		return weaponMainLevel.ToString();
	}
	
	public string GetMainWeaponCurrentName() {
		return weapon[weaponMainLevel].name;
	}
	
	/// <summary>
	/// Shows the price of the next tier, or "Max" at the last one; at level 2, for example, it
	/// shows weapon[3].cost, which is 200.
	/// </summary>
	private string GetMainWeaponUpgradeCost() {
		if (weaponMainLevel < (weapon.Length-1))
		return weapon[weaponMainLevel+1].cost.ToString();
		else
		return "Max";
		
	}
	
	private string GetHPCurrentLevel() {
		return hpLevel.ToString();
	}
	
	public string GetHPCurrentName() {
		return hp[hpLevel].name;
	}
	
	private string GetHPUpgradeCost() {
		if (hpLevel < (hp.Length-1))
		return hp[hpLevel+1].cost.ToString();
		else
		return "Max";
	}

    /// <summary>
    /// Shared password passed to every SecurePlayerPrefs read and write in this class.
    /// </summary>
    private static string passkey = "PASSKEY_PLACEHOLDER";
	
	public void UpgradeMainWeapon() {
        // An upgrade needs a higher tier to exist and enough credits for it; at level 2 with 250
        // credits, 200 is paid, 50 remain and the level becomes 3.
        if (weaponMainLevel < (weapon.Length - 1) && credits >= weapon[weaponMainLevel + 1].cost)
        {
            credits = credits - weapon[weaponMainLevel + 1].cost;
            weaponMainLevel++;
            SavePrefs("credits", credits.ToString());
            SavePrefs("weaponMainLevel", weaponMainLevel.ToString());
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundOk);
        }
        else
        {
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundNotOk);
        }

        RefreshData ();
	}
	
	public void DowngradeMainWeapon() {
        if (weaponMainLevel > 0)
        {
            // Refunds the full price of the current tier, so a downgrade exactly undoes the
            // matching upgrade; from level 3 it returns 200 and goes to level 2.
            credits = credits + weapon[weaponMainLevel].cost;
            weaponMainLevel--;
            SavePrefs("credits", credits.ToString());
            SavePrefs("weaponMainLevel", weaponMainLevel.ToString());
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundOk);
        }
        else
        {
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundNotOk);
        }

        RefreshData ();
	}
	
	public void UpgradeHP() {
        // Same rules as the main weapon, paying hp[hpLevel + 1].cost; going from "None" to
        // "Titanium" costs 100.
        if (hpLevel < (hp.Length - 1) && credits >= hp[hpLevel + 1].cost)
        {
            credits = credits - hp[hpLevel + 1].cost;
            hpLevel++;
            SavePrefs("credits", credits.ToString());
            SavePrefs("hpLevel", hpLevel.ToString());
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundOk);
        }
        else
        {
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundNotOk);
        }

        RefreshData ();
	}
	
	public void DowngradeHP() {
        if (hpLevel > 0)
        {
            // The refund equals the upgrade price of the tier being left.
            credits = credits + hp[hpLevel].cost;
            hpLevel--;
            SavePrefs("credits", credits.ToString());
            SavePrefs("hpLevel", hpLevel.ToString());
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundOk);
        }
        else
        {
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundNotOk);
        }

        RefreshData ();
	}
	
	/// <summary>
	/// No bounds check here, so value must be from 0 to frame.Length - 1.
	/// </summary>
	public string GetFrameTypeName(int value) {
		return frame[value].name;
	}
	public string GetFrameTypeCost(int value) {
		return frame[value].cost.ToString();
	}
	
	public string GetFrameTypeDescription(int value) {
		return frame[value].description;
	}
	
	public int GetFrameEquipped() {
		return frameEquipped;
	}
	
	
	
	/// <summary>
	/// LoadPrefs creates missing keys as 0, so a first run starts with no credits and both levels
	/// at 0.
	/// </summary>
	public void LoadEquipment() {
		credits = LoadPrefs("credits");
		weaponMainLevel = LoadPrefs("weaponMainLevel");
		hpLevel = LoadPrefs("hpLevel");

		LoadPrefsFrameData();
	}
	
	
	
	/// <summary>
	/// Fills the fixed tables: 11 hull tiers, 12 weapon tiers and 8 frames, with each frame's
	/// description text loaded from Resources.
	/// </summary>
	private void BuildStore() {
		hp = new HPStruct[11];
		hp[0].name = "None";
		hp[1].name = "Titanium";
		hp[2].name = "Titanium +1";
		hp[3].name = "Titanium +2";
		hp[4].name = "Titanium +3";
		hp[5].name = "Titanium +4";
		hp[6].name = "Titanium +5";
		hp[7].name = "Titanium +6";
		hp[8].name = "Titanium +7";
		hp[9].name = "Titanium +8";
        hp[10].name = "Titanium +9";
		
		hp[0].cost = 0;
		hp[1].cost = 100;
		hp[2].cost = 200;
		hp[3].cost = 300;
		hp[4].cost = 300;
		hp[5].cost = 400;
		hp[6].cost = 500;
		hp[7].cost = 600;
		hp[8].cost = 700;
		hp[9].cost = 800;
        hp[10].cost = 900;

        weapon = new WeaponStruct[12];
		weapon[0].name = "Blaster";
		weapon[1].name = "Blaster II";
		weapon[2].name = "Blaster III";
		
		weapon[3].name = "Dual Blaster";
		weapon[4].name = "Dual Blaster II";
		weapon[5].name = "Dual Blaster III";
		
		weapon[6].name = "Plasma Gun";
		weapon[7].name = "Plasma Gun II";
		weapon[8].name = "Plasma Gun III";
		
		weapon[9].name = "Dual Plasma";
		weapon[10].name = "Dual Plasma II";
        weapon[11].name = "Dual Plasma III";

        weapon[0].cost = 0;
		weapon[1].cost = 50;
		weapon[2].cost = 100;
		weapon[3].cost = 200;
		weapon[4].cost = 300;
		weapon[5].cost = 400;
		weapon[6].cost = 500;
		weapon[7].cost = 600;
		weapon[8].cost = 700;
		weapon[9].cost = 800;
		weapon[10].cost = 900;
        weapon[11].cost = 1000;

        frame = new FrameStruct[8];
		frame[0].name = "Ophion";
		frame[1].name = "Ophion M2";
		frame[2].name = "Helios";
		frame[3].name = "Helios M2";
		frame[4].name = "Aura";
		frame[5].name = "Aura M2";
		frame[6].name = "Styx";
		frame[7].name = "Styx M2";

		frame[0].cost = 300;
		frame[1].cost = 400;
		frame[2].cost = 800;
		frame[3].cost = 2000;
		frame[4].cost = 6000;
		frame[5].cost = 15000; 
		frame[6].cost = 50000;
		frame[7].cost = 100000;

		frame[0].worldLock = 1;
		frame[1].worldLock = 1; 
		frame[2].worldLock = 1;
		frame[3].worldLock = 2;
		frame[4].worldLock = 2;
		frame[5].worldLock = 2;
		frame[6].worldLock = 3;
		frame[7].worldLock = 3;
		
		for (int i = 0; i < frame.Length; i++) {
			frame[i].mode2 = true;
			frame[i].description = ReadFile("frame"+i);
		}
	}
	
	public void ActivateCoreshipScreen() {
		//defaul gun again
		CoreshipDummy.GetComponent<CoreshipScript>().ChangeToMode1();
		//remove the frame if is not null
		if (FrameDummy != null)
			FrameDummy.GetComponent<BFrameScript>().FrameOff();
		
		// Cleared whether or not it was switched off, so returning to the frame tab spawns a fresh
		// preview.
		FrameDummy = null;
		
		//Activate main screen
		screenCoreship.SetActive(true);
		
		//Deactivate frame screen
		screenFrames.SetActive(false);
		
		tabScreen = TabScreen.core;
		
		RefreshData();
		
	}
	
	public void ActivateFrameScreen() {

		//Deactivate main screen
		screenCoreship.SetActive(false);

		//Activate frame screen
		screenFrames.SetActive(true);
		
		tabScreen = TabScreen.frame;
		
		RefreshData();
		
    }

    /// <summary>
    /// Pressing the button on the already equipped frame unequips it; otherwise the frame is either
    /// bought or equipped, depending on lock, status and credits.
    /// </summary>
    public void FrameBuyEquip() {
		//if frame equipped already is the same as current frame, equip none
		if (currentFrameSelected == frameEquipped) {
			frameEquipped = -1;
			SavePrefs("frameEquipped", frameEquipped.ToString());
			RefreshData();
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundOk);
        }
        else if (SecurePlayerPrefs.HasKey("World " + frame[currentFrameSelected].worldLock) && frameDataArray[currentFrameSelected] == "a" && frame[currentFrameSelected].cost <= credits)
        {
            // Buying only opens a confirmation panel; credits are taken later, in
            // FrameBuyConfirmed.
            GUIFrameBuyConfirmation.SetActive(true);
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundOk);
        }
        else if (frameDataArray[currentFrameSelected] == "b")
        {
            frameEquipped = currentFrameSelected;
            SavePrefs("frameEquipped", frameEquipped.ToString());
            RefreshData();
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundOk);
        }

        else
        {
            soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundNotOk);
        }
	}
	
	/// <summary>
	/// Does not check credits again, relying on FrameBuyEquip having checked before it showed the
	/// panel; the bought frame is equipped straight away.
	/// </summary>
	public void FrameBuyConfirmed() {
		credits = credits - frame[currentFrameSelected].cost;
		frameDataArray[currentFrameSelected] = "b";
		SavePrefs("credits",credits.ToString());
		
		frameEquipped = currentFrameSelected;
		SavePrefs("frameEquipped",frameEquipped.ToString());
		RefreshData();
		
		// The status is already "b" when RefreshData runs above, so the "c" case is not reached
		// from here.
		SavePrefsFrameData();
		
        soundBox.GetComponent<SoundBoxScript>().PlaySound(upgradeSoundOk);
        GUIFrameBuyConfirmation.SetActive(false);
	}

	/// <summary>
	/// Wraps around: from index 0 it goes to frame.Length - 1, which is 7 with the table shown.
	/// </summary>
	public void LeftArrowPressed() {
		if (tabScreen == TabScreen.frame) {
			currentFrameSelected--;
			if (currentFrameSelected < 0)
				currentFrameSelected = frame.Length-1;
			// The old preview is destroyed so that RefreshData spawns the newly selected frame.
			Destroy(FrameDummy);
			FrameDummy = null;
			RefreshData();
		}
	}
	
	public void RightArrowPressed() {
		if (tabScreen == TabScreen.frame) {
			currentFrameSelected++;
			if (currentFrameSelected > frame.Length-1)
				currentFrameSelected = 0;
			Destroy(FrameDummy);
			FrameDummy = null;
			RefreshData();
		}	
	}
	
	
	public void SavePrefs(string name, string value) {
		
		SecurePlayerPrefs.SetString(name,value,passkey);
	}
	
	/// <summary>
	/// Returns the stored integer, or writes "0" and returns 0 when the key is missing; int.Parse
	/// throws if the decrypted string is not a number.
	/// </summary>
	public int LoadPrefs(string name) { 
		int value;
		if (SecurePlayerPrefs.HasKey(name)) {
			value = int.Parse(SecurePlayerPrefs.GetString(name,passkey));
		}
		else {
			value = 0;
			SecurePlayerPrefs.SetString(name,"0",passkey);
			PlayerPrefs.Save();
		}
		return value;
	}
		
	public void LoadPrefsFrameData() { 
		//check equipped frame
		if (SecurePlayerPrefs.HasKey("frameEquipped")) {
			frameEquipped = int.Parse(SecurePlayerPrefs.GetString("frameEquipped",passkey));
		}
		
		//load frame data
		if (SecurePlayerPrefs.HasKey("frameData")) {
			frameData = SecurePlayerPrefs.GetString("frameData",passkey);
			// A length mismatch is only logged; the loop below pads missing entries with "a" and
			// ignores extra characters.
			if (frameData.Length != frame.Length)
				print ("frameData does not match number of frames in shop");
		}
		else {
			// On first run each frame gets "a", giving "aaaaaaaa" for 8 frames, and this is saved
			// at once.
			frameData = string.Empty;
			for (int i = 0; i < frame.Length; i++) {
				frameData = frameData + "a";
			}
		
			SecurePlayerPrefs.SetString("frameData",frameData,passkey);

		}
		frameDataArray = new string[frame.Length];
		for (int i = 0; i < frameDataArray.Length; i++) {
			// For example, a saved "ab" with 8 frames gives "b" at index 1 and "a" for indexes 2
			// to 7.
			if (i < frameData.Length) {
				frameDataArray[i] = frameData[i].ToString();
			}
			else
				frameDataArray[i] = "a";
		}
	}
	
	/// <summary>
	/// Joins the status characters in frame order and saves them as one string, the form
	/// LoadPrefsFrameData reads back.
	/// </summary>
	public void SavePrefsFrameData() {
		frameData = string.Empty;
		for (int i = 0; i < frame.Length; i++) {
				frameData = frameData + frameDataArray[i];
		}
		print ("New frameData: "+frameData);
		SavePrefs("frameData",frameData);
	}
	
	/// <summary>
	/// Flushes Unity's PlayerPrefs to disk; SavePrefs only sets values and does not flush on its
	/// own.
	/// </summary>
	public void SaveAllGameData() {
		print ("Saving game");
		PlayerPrefs.Save();
	
	}
	
	/// <summary>
	/// Loads a TextAsset from Resources/Text; if none is found, the as cast gives null and reading
	/// text throws.
	/// </summary>
	public string ReadFile(string filename) {
		var file = Resources.Load("Text/"+filename) as TextAsset;
		return file.text;		
	}
	
}
