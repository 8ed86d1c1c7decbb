/*
 * Shows pets kidnapped into the current town on a fixed set of sprite slots. In the player's own
 * town, BornPet takes the pet list from the seek data; in any other town type it uses the data
 * received on entering another player's town. BornSinglePet puts each pet in the first inactive
 * slot, loads its monster atlas and starts a looping idle animation. Awake sets the static
 * mInstance to the last instance that woke.
 */
using UnityEngine;

public class KidnapPetRole : MonoBehaviour {
	public UISprite[] mKidnapPetSprite;
	public static KidnapPetRole mInstance;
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
			foreach(KidnapInfo info in data.aPetInfo)
			{
				BornSinglePet(info);
			}
		}
		else
		{
			CMD_G_EnterTown_Others_Suc data = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[ (int)PlayerData.GlobalDataType.EnterOtherSuc ];
			foreach(KidnapInfo info in data.aPetInfo)
			{
				BornSinglePet(info);
			}
		}
	}

	/// <summary>
	/// Skips a pet whose id and owner both match an active slot. The check only covers slots before
	/// the first inactive one, because the loop stops there.
	/// </summary>
	void BornSinglePet(KidnapInfo info)
	{
		int index = 0;
		for(int i = 0; i < mKidnapPetSprite.Length; i ++)
		{
			if(!mKidnapPetSprite[i].gameObject.activeInHierarchy)
			{
				index = i;
				break;
			}
			else
			{
				PetRoleSlot mPetRoleSlot = mKidnapPetSprite[i].gameObject.GetComponent<PetRoleSlot>();
				if( mPetRoleSlot != null && mPetRoleSlot.GetPetId() == info.iPetId && mPetRoleSlot.GetOwerId() == info.owerUserId)
				{
					return;
				}
			}
		}

		G_PetAddition petAddition = new G_PetAddition();
		// Pets with no id, or with no pet addition record, are dropped after the slot search, so
		// no slot is turned on for them.
		if( info.iPetId <= 0 || ScriptInfo.GetPetAddition(info.iPetId, ref petAddition) <= 0)
			return;
		// The slot is turned on before the atlas loads, so the next BornSinglePet call already
		// treats it as taken.
		mKidnapPetSprite[index].gameObject.SetActive(true);
		AssetBundleLoader.LoadAtlas("DynamicPrefabs/BattleUnit/Monsters/"+petAddition.iTID + "/mo" +petAddition.iTID,
						mKidnapPetSprite[index],
		                delegate(UIAtlas atlas, UISprite sp){
							// Storing the pet id and owner on the slot is what lets later calls
							// spot it as a duplicate.
							PetRoleSlot slot = mKidnapPetSprite[index].gameObject.GetComponent<PetRoleSlot>();
							if(null != slot)
							{
								slot.Init(info.iPetId);
								slot.SetOwerId(info.owerUserId);
							}
							sp.spriteName = "daiji_1";
							sp.MakePixelPerfect();
							// An existing animation component is reused, and it is set to loop the
							// frames that share this prefix at 4 frames per second.
							UISpriteAnimationEx uss = sp.gameObject.GetComponent<UISpriteAnimationEx>();
							if(uss == null)
								uss = sp.gameObject.AddComponent<UISpriteAnimationEx>();
							uss.mFPS = 4;
							uss.m_bIsLoop = true;
							uss.namePrefix = "daiji_";
		                }
					
					);
	}
}
