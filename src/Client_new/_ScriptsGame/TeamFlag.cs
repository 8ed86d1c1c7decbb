/*
 * Places team flags and one separate flag under the town's flag root, and sends a plunder request
 * when a flag is clicked in the player's own town. AddFlag and AddSaintessFlag load a prefab and
 * set its sprite, name and position. They fill the static mTeamNameList and mObjSaintessFlag
 * inside the load callback, so those values are only current after loading finishes.
 * RemoveTeamFlag destroys every child of the root and clears both values, because adding flags
 * never removes the earlier ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamFlag : MonoBehaviour {
	/// <summary>
	/// Positions for flag indices 0 to 4, and AddFlag's Index is used as the key here.
	/// </summary>
	private static XMap<int, Vector3> FlagPosMap = new XMap<int, Vector3>(){
		{0, new Vector3(12, 287, 0)},
		{1, new Vector3(72, 287, 0)},
		{2, new Vector3(142, 287, 0)},
		{3, new Vector3(212, 287, 0)},
		{4, new Vector3(282, 287, 0)}
	};

	public static List<string> mTeamNameList = new List<string>();
	public static GameObject mObjSaintessFlag;
	private static Vector3 SaintessPos = new Vector3(200, 46, 0);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void AddFlag(string strPath, TeamSeek teamSeek, int Index)
	{
		AssetBundleLoader.AddChild( GameObject.Find("City/SeekTownItem/FlagRoot"), "DynamicPrefabs/Visit/"+strPath,null, delegate(GameObject param) {
			param.GetComponentInChildren<UISprite>().spriteName = "qz_win";
			param.name = strPath;
			param.transform.localPosition = FlagPosMap[Index];

			// Result 1 turns the flag into the tilted, rescaled loser sprite. Result 2 keeps the
			// win sprite and labels it with the first character of the team name. Any other value
			// leaves a plain win flag.
			if(teamSeek.iFightResult == 1)
			{
				param.GetComponentInChildren<UISprite>().transform.localRotation = Quaternion.Euler(310, 315, 330);
				param.GetComponentInChildren<UISprite>().transform.localScale = new Vector3(120, 87, 0);
				param.GetComponentInChildren<UISprite>().spriteName = "qz_loser";
			}

			if(teamSeek.iFightResult == 2)
			{
				param.GetComponentInChildren<UILabel>().text = GlobalMethod.GetFirstChar(teamSeek.cTName);
			}
			// Every flag adds its team name, whatever its result.
			mTeamNameList.Add(teamSeek.cTName);
		});
	}

	public static void AddSaintessFlag(string Name)
	{
		AssetBundleLoader.AddChild( GameObject.Find("City/SeekTownItem/FlagRoot"), "DynamicPrefabs/Visit/TeamFlag",null, delegate(GameObject param) {
			param.GetComponentInChildren<UISprite>().spriteName = "qz_win";
			param.name = "TeamFlagSaintess";
			param.transform.localPosition = SaintessPos;
			param.GetComponentInChildren<UILabel>().text = GlobalMethod.GetFirstChar(Name);
			mObjSaintessFlag = param;
		});
	}

	public static void RemoveTeamFlag()
	{
		// The root is found by path on each call; if it is missing, only the static state is
		// cleared.
		GameObject teamNode = GameObject.Find("City/SeekTownItem/FlagRoot");
		if(null != teamNode)
		{
			GlobalMethod.DestroyChildren(teamNode.transform);
		}
		mTeamNameList.Clear();
		mObjSaintessFlag = null;
	}

	void OnClickFlag()
	{
		// Clicks do nothing outside the player's own town.
		if( BuildingManager.GetTownType() == BuildingManager.TownType.Own )
		{
			CMD_G_SeekPlunderFlagApply tempApply;
			tempApply.dwUserID = TownMain.GetMasterInfo().dwUserID;
			byte[] cmdData = Converter.Struct2Bytes( tempApply );
			HandleGameNetMessage.SendNetData( cmdData, CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_PLUNDER_FLAG_APPLY );
		}
	}
}
