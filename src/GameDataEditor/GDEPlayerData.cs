/*
 * Root player record built on IGDEData. Scalar fields map one to one onto GetInt or GetString and
 * their setters by name. List properties are get-only: each getter passes its private backing list
 * by ref to GetList or GetIntList, with a factory for the elements. The matching Set_ method
 * writes the current list back under the same name. Nested records come through GetItem, and the
 * Reset_ methods call ResetField or ResetItem for the named field.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
	public class GDEPlayerData : IGDEData
	{
		public GDEPlayerData(string key) : base(key)
		{
		}

		public int coin
		{
			get { return GetInt("coin"); }
			set { SetInt("coin", value); }
		}

		public int gem
		{
			get { return GetInt("gem"); }
			set { SetInt("gem", value); }
		}

		public int dimension
		{
			get { return GetInt("dimension"); }
			set { SetInt("dimension", value); }
		}

		public int maxPassLevel
		{
			get { return GetInt("maxPassLevel"); }
			set { SetInt("maxPassLevel", value); }
		}

		public int lastPassLevel
		{
			get { return GetInt("lastPassLevel"); }
			set { SetInt("lastPassLevel", value); }
		}

		public int onlineTime
		{
			get { return GetInt("onlineTime"); }
			set { SetInt("onlineTime", value); }
		}

		/// <summary>
		/// The only string scalar on the player; all other scalars are ints.
		/// </summary>
		public string kingdomName
		{
			get { return GetString("kingdomName"); }
			set { SetString("kingdomName", value); }
		}

		public int elfStone
		{
			get { return GetInt("elfStone"); }
			set { SetInt("elfStone", value); }
		}

		public int AdsTicketNum
		{
			get { return GetInt("AdsTicketNum"); }
			set { SetInt("AdsTicketNum", value); }
		}

		/// <summary>
		/// The bonus percentages are stored as whole ints, so a fractional percentage cannot be
		/// held in these fields.
		/// </summary>
		public int addHpPerc
		{
			get { return GetInt("addHpPerc"); }
			set { SetInt("addHpPerc", value); }
		}

		public int addStrPerc
		{
			get { return GetInt("addStrPerc"); }
			set { SetInt("addStrPerc", value); }
		}

		public int addMpPerc
		{
			get { return GetInt("addMpPerc"); }
			set { SetInt("addMpPerc", value); }
		}

		public int addMgDmgPerc
		{
			get { return GetInt("addMgDmgPerc"); }
			set { SetInt("addMgDmgPerc", value); }
		}

		public int addGoldPerc
		{
			get { return GetInt("addGoldPerc"); }
			set { SetInt("addGoldPerc", value); }
		}

		/// <summary>
		/// Each of the five unlocked counts has a Reset_ method that calls ResetField with the same
		/// literal name, so a renamed field must be changed in the getter, the setter and the
		/// reset.
		/// </summary>
		public int handheldUnlockedNum
		{
			get { return GetInt("handheldUnlockedNum"); }
			set { SetInt("handheldUnlockedNum", value); }
		}

		public void Reset_handheldUnlockedNum()
		{
			ResetField("handheldUnlockedNum");
		}

		public int armorUnlockedNum
		{
			get { return GetInt("armorUnlockedNum"); }
			set { SetInt("armorUnlockedNum", value); }
		}

		public void Reset_armorUnlockedNum()
		{
			ResetField("armorUnlockedNum");
		}

		public int stoneUnlockedNum
		{
			get { return GetInt("stoneUnlockedNum"); }
			set { SetInt("stoneUnlockedNum", value); }
		}

		public void Reset_stoneUnlockedNum()
		{
			ResetField("stoneUnlockedNum");
		}

		public int potionUnlockedNum
		{
			get { return GetInt("potionUnlockedNum"); }
			set { SetInt("potionUnlockedNum", value); }
		}

		public void Reset_potionUnlockedNum()
		{
			ResetField("potionUnlockedNum");
		}

		public int materialUnlockedNum
		{
			get { return GetInt("materialUnlockedNum"); }
			set { SetInt("materialUnlockedNum", value); }
		}

		public void Reset_materialUnlockedNum()
		{
			ResetField("materialUnlockedNum");
		}

		/// <summary>
		/// Backing list for heroesOwned. It starts null, and because it is passed by ref, GetList
		/// can assign it.
		/// </summary>
		List<GDEHeroData> _heroesOwned;
		public List<GDEHeroData> heroesOwned
		{
			// Get-only. Edits change the returned list object, and Set_heroesOwned is the method
			// here that passes that list to SetList under the heroesOwned name.
			get { return GetList("heroesOwned", ref _heroesOwned, k => new GDEHeroData(k)); }
		}

		public void Set_heroesOwned()
		{
			SetList("heroesOwned", heroesOwned);
		}

		/// <summary>
		/// heroesTeam holds plain ints, so it uses GetIntList and SetIntList and needs no element
		/// factory.
		/// </summary>
		List<int> _heroesTeam;
		public List<int> heroesTeam
		{
			get { return GetIntList("heroesTeam", ref _heroesTeam); }
		}

		public void Set_heroesTeam()
		{
			SetIntList("heroesTeam", heroesTeam);
		}

		List<GDEArmorData> _armors;
		public List<GDEArmorData> armors
		{
			get { return GetList("armors", ref _armors, k => new GDEArmorData(k)); }
		}

		public void Set_armors()
		{
			SetList("armors", armors);
		}

		List<GDEHandheldData> _handhelds;
		public List<GDEHandheldData> handhelds
		{
			get { return GetList("handhelds", ref _handhelds, k => new GDEHandheldData(k)); }
		}

		public void Set_handhelds()
		{
			SetList("handhelds", handhelds);
		}

		List<GDEStoneData> _stones;
		public List<GDEStoneData> stones
		{
			get { return GetList("stones", ref _stones, k => new GDEStoneData(k)); }
		}

		public void Set_stones()
		{
			SetList("stones", stones);
		}

		List<GDEPotionData> _potions;
		public List<GDEPotionData> potions
		{
			get { return GetList("potions", ref _potions, k => new GDEPotionData(k)); }
		}

		public void Set_potions()
		{
			SetList("potions", potions);
		}

		List<GDERTMaterialData> _materials;
		public List<GDERTMaterialData> materials
		{
			get { return GetList("materials", ref _materials, k => new GDERTMaterialData(k)); }
		}

		public void Set_materials()
		{
			SetList("materials", materials);
		}

		List<GDERelicData> _relics;
		public List<GDERelicData> relics
		{
			get { return GetList("relics", ref _relics, k => new GDERelicData(k)); }
		}

		public void Set_relics()
		{
			SetList("relics", relics);
		}

		/// <summary>
		/// Among the lists, only jobs, npcs and targets have a Reset_ method; the other lists can
		/// be written back but not reset here.
		/// </summary>
		List<GDEJobsData> _jobs;
		public List<GDEJobsData> jobs
		{
			get { return GetList("jobs", ref _jobs, k => new GDEJobsData(k)); }
		}

		public void Set_jobs()
		{
			SetList("jobs", jobs);
		}

		/// <summary>
		/// Resets the stored field and also nulls the backing list, so the next read of jobs passes
		/// null to GetList instead of the old list.
		/// </summary>
		public void Reset_jobs()
		{
			ResetField("jobs");
			_jobs = null;
		}

		List<GDENpcData> _npcs;
		public List<GDENpcData> npcs
		{
			get { return GetList("npcs", ref _npcs, k => new GDENpcData(k)); }
		}

		public void Set_npcs()
		{
			SetList("npcs", npcs);
		}

		/// <summary>
		/// Resets npcs and drops _npcs, so a later read does not hand the earlier list back to
		/// GetList.
		/// </summary>
		public void Reset_npcs()
		{
			ResetField("npcs");
			_npcs = null;
		}

		List<GDEEmployerData> _employers;
		public List<GDEEmployerData> employers
		{
			get { return GetList("employers", ref _employers, k => new GDEEmployerData(k)); }
		}

		public void Set_employers()
		{
			SetList("employers", employers);
		}

		List<GDEGoodData> _goods;
		public List<GDEGoodData> goods
		{
			get { return GetList("goods", ref _goods, k => new GDEGoodData(k)); }
		}

		public void Set_goods()
		{
			SetList("goods", goods);
		}

		List<GDETargetData> _targets;
		public List<GDETargetData> targets
		{
			get { return GetList("targets", ref _targets, k => new GDETargetData(k)); }
		}

		public void Set_targets()
		{
			SetList("targets", targets);
		}

		/// <summary>
		/// Resets targets in the same two steps, clearing _targets after ResetField.
		/// </summary>
		public void Reset_targets()
		{
			ResetField("targets");
			_targets = null;
		}

		List<GDEAchievementData> _achievements;
		public List<GDEAchievementData> achievements
		{
			get { return GetList("achievements", ref _achievements, k => new GDEAchievementData(k)); }
		}

		public void Set_achievements()
		{
			SetList("achievements", achievements);
		}

		/// <summary>
		/// achievementDatas is the only nested record here with a setter; the other nested records
		/// are get-only.
		/// </summary>
		public GDEAchievementDataData achievementDatas
		{
			get { return GetItem("achievementDatas", k => new GDEAchievementDataData(k)); }
			set { SetItem("achievementDatas", value); }
		}

		/// <summary>
		/// Get-only nested record. Reset_decorations gives ResetItem the same factory the getter
		/// gives GetItem.
		/// </summary>
		public GDEDecorationData decorations
		{
			get { return GetItem("decorations", k => new GDEDecorationData(k)); }
		}

		public void Reset_decorations()
		{
			ResetItem("decorations", k => new GDEDecorationData(k));
		}

		public GDELeagueData league
		{
			get { return GetItem("league", k => new GDELeagueData(k)); }
		}

		public void Reset_league()
		{
			ResetItem("league", k => new GDELeagueData(k));
		}

		public GDEDispatchData dispatch
		{
			get { return GetItem("dispatch", k => new GDEDispatchData(k)); }
		}

		public void Reset_dispatch()
		{
			ResetItem("dispatch", k => new GDEDispatchData(k));
		}

		public GDEForgeData forge
		{
			get { return GetItem("forge", k => new GDEForgeData(k)); }
		}

		public void Reset_forge()
		{
			ResetItem("forge", k => new GDEForgeData(k));
		}

		/// <summary>
		/// employeeTeam has a getter but no Reset_ method, unlike decorations, league, dispatch and
		/// forge.
		/// </summary>
		public GDEEmployeeTeamData employeeTeam
		{
			get { return GetItem("employeeTeam", k => new GDEEmployeeTeamData(k)); }
		}
	}
}
