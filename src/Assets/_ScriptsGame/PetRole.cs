/*
 * Shows the town owner's pets on a fixed set of sprite slots, matched by pet id alone. In the
 * player's own town, BornPet reads pet ids from the seek data; elsewhere it reads them from the
 * entered-town data. BornSinglePet fills the first inactive slot, loads the monster atlas, stores
 * the id on the slot's PetRoleSlot and starts a looping idle animation. Awake sets mInstance to
 * the last instance that woke.
 */
using UnityEngine;

public class PetRole : MonoBehaviour {
	public UISprite[] mOwnerPetSprite;
	public static PetRole mInstance;
	// Use this for initialization
	void Awake()
	{
		mInstance = this;
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void BornPet()
	{
		if(BuildingManager.GetTownType() == BuildingManager.TownType.Own)
		{
			C_SeekData data = (C_SeekData)PlayerData.GlobalData[ (int)PlayerData.GlobalDataType.SeekData ];
			foreach(int iPetId in data.aPetId)
			{
				BornSinglePet(iPetId);
			}
		}
		else
		{
			CMD_G_EnterTown_Others_Suc data = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[ (int)PlayerData.GlobalDataType.EnterOtherSuc ];
			foreach(int iPetId in data.aPetId)
			{
				BornSinglePet(iPetId);
			}
		}
	}

	/// <summary>
	/// Public so one pet can be added on its own. An id already shown on an active slot before the
	/// first free slot is ignored.
	/// </summary>
	public void BornSinglePet(int iPetId)
	{
		int index = 0;
		for(int i = 0; i < mOwnerPetSprite.Length; i ++)
		{
			if(!mOwnerPetSprite[i].gameObject.activeInHierarchy)
			{
				index = i;
				break;
			}
			else
			{
				PetRoleSlot mPetRoleSlot = mOwnerPetSprite[i].gameObject.GetComponent<PetRoleSlot>();
				if( mPetRoleSlot != null && mPetRoleSlot.GetPetId() == iPetId)
				{
					return;
				}
			}
		}
		
		G_PetAddition petAddition = new G_PetAddition();
		// Ids of zero or below, and ids with no pet addition record, leave every slot unchanged.
		if( iPetId <= 0 || ScriptInfo.GetPetAddition(iPetId, ref petAddition) <= 0)
			return;
		mOwnerPetSprite[index].gameObject.SetActive(true);
		AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/"+petAddition.iTID + "/mo" +petAddition.iTID,
		                            mOwnerPetSprite[index],
		                            delegate(UIAtlas atlas, UISprite sp){
			PetRoleSlot slot = mOwnerPetSprite[index].gameObject.GetComponent<PetRoleSlot>();
			if(null != slot)
			{
				slot.Init(iPetId);
			}
			sp.spriteName = "daiji_1";
			sp.MakePixelPerfect();
			UISpriteAnimationEx uss = sp.gameObject.GetComponent<UISpriteAnimationEx>();
			if(uss == null)
				uss = sp.gameObject.AddComponent<UISpriteAnimationEx>();
			uss.mFPS = 4;
			uss.m_bIsLoop = true;
			uss.namePrefix = "daiji_";
			// The collider lets NGUI deliver clicks to this sprite, and PetRoleSlot.OnClick on the
			// same object handles them.
			sp.gameObject.AddComponent< BoxCollider >();
		}
		
		);
	}
}
