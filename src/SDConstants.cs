/// <summary>
/// The game's shared constants and enums. Enum order matters wherever the code casts ints: hero
/// ids carry the career as id / 100000, saved states are stored as ints, and table cells are cast
/// straight to the enum. Several names for one thing are aliases of one value.
/// </summary>
public static class SDConstants
{
	public const string CURR_VERSION_CODE = "20181001";
	public const float READ_CSV_TIME = 0.01f;

	// Battle tags: GameObject tags of the units and the potion table's "target" column.
	public const string HERO_TAG = "Hero";
	public const string ENERMY_TAG = "Enemy";
	public const string AUTO_TARGET_TAG = "Auto";

	// Skeleton animation names and the length of the attack animation in seconds.
	public const string AnimName_IDLE = "idle";
	public const string AnimName_ATTACK = "attack";
	public const string AnimName_ATTACK_ENEMY = "attack_enemy";
	public const string AnimName_CAST = "cast";
	public const string AnimName_HURT = "hurt";
	public const string AnimName_DIE = "die";
	public const string AnimName_JUMP = "jump";
	public const float AnimTime_ATTACK = 1f;

	public const float KNIGHTS_MODLE_RATIO = 0.5f;
	public const float KNIGHTS_BIG_MODLE_RATIO = 0.8f;

	public const int goldRatio = 1;
	public const int sellPriceRatio = 10;
	public const int castleUpgradePricePerLevel = 100;

	// Bag: slots come in groups of four, one group unlocked at a time.
	public const int bagMaxNumPerPage = 40;
	public const int bagItemsStartNum = 20;
	public const int bagItemUnlockedNumPerTime = 4;
	public const int materialItemsStartNum = 20;
	public const int materialTypeNum = 24;
	public const int itemsNumPerPage = 40;
	public const int equipNumPerPage = 40;
	public const int roundTableHeroesNumPerPage = 33;

	// Hiring.
	public const int maxHireNumPerTime = 6;
	public const int knightsRefreshSeconds = 600;
	public const int hire3StarKnightCoin = 10000;
	public const int hire4_5StarKnightGem = 100;
	public const int hire5StarKnightGem = 300;
	public const int SKILL2_UNLOCK_REQ_STARNUM = 2;
	public const int SKILL3_UNLOCK_REQ_STARNUM = 3;

	public const int storeItemsNum = 16;
	public const int elfStoreStoneNum = 15;
	public const int npcsNum = 8;

	// Congress quests: guide targets come first in the table, then the main quests from
	// firstTargetId, then the random pool.
	public const int firstTargetId = 12001;
	public const int mainMissionNum = 10;
	public const int trainMissionNum = 5;
	public const double missionRefreshDuration = 3600;

	public const string product_1 = "product_1";
	public const string product_2 = "product_2";
	public const string product_3 = "product_3";
	public const string product_4 = "product_4";
	public const string product_5 = "product_5";
	public const string product_6 = "product_6";
	public const string product_7 = "product_7";
	public const string product_8 = "product_8";
	public const string product_9 = "product_9";
	public const string product_10 = "product_10";

	/// <summary>
	/// Sound effect numbers for SLSoundManager.PlayButtonSound.
	/// </summary>
	public static class SDFX
	{
		public const int SELECT = 0;
	}

	public static class BtnType
	{
		public const int retirement = 17;
	}

	public enum PlayerPrefsType
	{
		tut_hire
	}

	/// <summary>
	/// Career = hero id / 100000, in the order of the knightAnim0..8 and knight0..8 tables.
	/// </summary>
	public enum CareerType
	{
		Soldier,
		Mage,
		Priest,
		Archer,
		Paladin,
		Thief,
		Tramp,
		Elf,
		Angel,
		Warrior = Soldier,
		Knight = Soldier
	}

	public enum CharacterAnimType
	{
		Knight,
		Mage,
		Priest,
		Archer,
		Paladin,
		Thief,
		Tramp,
		Elf,
		Angel,
		Enemy
	}

	/// <summary>
	/// Types 1..9 are the knight models (value = career), 10..17 the enemy and boss models.
	/// </summary>
	public enum CharacterModelType
	{
		CharacterModelType1,
		CharacterModelType2,
		CharacterModelType3,
		CharacterModelType4,
		CharacterModelType5,
		CharacterModelType6,
		CharacterModelType7,
		CharacterModelType8,
		CharacterModelType9,
		CharacterModelType10,
		CharacterModelType11,
		CharacterModelType12,
		CharacterModelType13,
		CharacterModelType14,
		CharacterModelType15,
		CharacterModelType16,
		CharacterModelType17
	}

	/// <summary>
	/// Names are the skill keys; the order is the icon and prefab index order.
	/// </summary>
	public enum CharacterSkillName
	{
		Taunt,
		Block,
		Slash,
		Fireball,
		Storm,
		EnergyBlast,
		Heal,
		Purify,
		GroupHeal,
		AOEArrow,
		Shoot,
		FireArrow,
		Bless,
		Shield,
		Punish,
		Sneak,
		Hide,
		Poison,
		Drunk,
		Duel,
		Bullshit,
		Protect,
		Cure,
		Sleep,
		HeavenSword,
		Immortality,
		Revive
	}

	public enum SkillIndex
	{
		Taunt,
		Block,
		Slash,
		Fireball,
		Storm,
		EnergyBlast,
		Heal,
		Purify,
		GroupHeal,
		AOEArrow,
		Shoot,
		FireArrow,
		Bless,
		Shield,
		Punish,
		Sneak,
		Hide,
		Poison,
		Drunk,
		Duel,
		Bullshit,
		Protect,
		Cure,
		Sleep,
		HeavenSword,
		Immortality,
		Revive
	}

	/// <summary>
	/// Saved as int in the hero data; 0 is a fresh hero.
	/// </summary>
	public enum HeroState
	{
		Idle,
		InBattleTeam,
		InDispatchTeam,
		InMissionTeam,
		InEmployeeTeam
	}

	/// <summary>
	/// Saved as int in the NPC data; 1 is an offered quest (the red dot).
	/// </summary>
	public enum NPCState
	{
		Idle,
		MissionCanDispatch,
		MissionDispatched,
		MissionDone
	}

	/// <summary>
	/// The unit's side. CharacterType.Enemy names the same value.
	/// </summary>
	public enum BattleUnitType
	{
		Hero,
		Enemy
	}

	public static class CharacterType
	{
		public const BattleUnitType Enemy = BattleUnitType.Enemy;
	}

	public enum HeroType
	{
	}

	public enum StateType
	{
	}

	// Battle unit states; 0 is the unaffected state of a fresh unit.
	public enum HealthType
	{
		Normal,
		Poisoning
	}

	public enum SleepType
	{
		None,
		Sleep,
		Normal = None
	}

	public enum DefenseType
	{
		NormalDefense,
		Defense
	}

	public enum BlindType
	{
		Normal,
		Blind
	}

	public enum HideType
	{
		Normal,
		Hide
	}

	public enum HpAddType
	{
		Normal,
		AddHp
	}

	public enum MpAddType
	{
		Normal,
		AddMp
	}

	public enum RageType
	{
		Normal,
		Rage
	}

	public enum TauntType
	{
		Normal,
		Taunt
	}

	public enum AdsRewardType
	{
		STANDBY,
		DOUBLECOIN,
		COIN500,
		Gem5,
		Gem10,
		KnightsRefresh,
		GoodsRefresh,
		RandomEquip,
		FreeCoin,
		UpgadeEquip,
		REVIVE,
		Revive = REVIVE
	}

	public enum BonusType
	{
		Gold,
		Armor,
		Handheld,
		Stone,
		Potion
	}

	/// <summary>
	/// Store good types 0..5 and the forgeMaterial table's type column.
	/// </summary>
	public enum ForgeType
	{
		Armor,
		Handheld,
		Stone,
		Potion,
		Material,
		Gem
	}

	public enum EquipType
	{
		Armor,
		Handheld,
		Stone
	}

	public enum ItemsType
	{
		Hero,
		Armor,
		Sword,
		Shield,
		Stone
	}

	public enum BagItemsType
	{
		Equip,
		Armor,
		Handheld,
		Sword,
		Shield,
		Stone,
		Prop,
		Material,
		Equipment = Equip
	}

	public enum UnlockItemType
	{
		Handheld,
		Armor,
		Stone,
		Potion,
		Material,
		Hand = Handheld
	}

	/// <summary>
	/// The saved armorType/handheldType/stoneType of an item is its ArmorType/HandheldType/StoneType
	/// value, and the suit checks cast that same int to the matching *SuitCareer, so the orders pair
	/// up: light armor suits all, heavy armor heavy careers, leather armor light careers.
	/// </summary>
	public enum ArmorType
	{
		LightArmor,
		HeavyArmor,
		LeatherArmor
	}

	public enum ArmorSuitCareer
	{
		All,
		Heavy,
		Light
	}

	/// <summary>
	/// UnEquiped (7) is the starting sword in the stone (id 9999); it has no suit career.
	/// </summary>
	public enum HandheldType
	{
		Sword,
		Knife,
		Wand,
		Bow,
		Gun,
		Shield,
		MagicBall,
		UnEquiped
	}

	public enum HandheldSuitCareer
	{
		HeavySword,
		LightSword,
		Magic,
		Bow,
		Gun,
		All,
		MagicCircle
	}

	public enum StoneType
	{
		Stone1,
		Stone2,
		Stone3
	}

	public enum StoneSuitCareer
	{
		All,
		Heavy,
		Light
	}

	/// <summary>
	/// The order of the building upgrade images.
	/// </summary>
	public enum BuildingType
	{
		Wall,
		Garden,
		CongressHall,
		KnightResidence,
		KnightRestaurant,
		Altar,
		Stable,
		UtilityRoom,
		MageHall,
		Theater
	}

	/// <summary>
	/// The material table's exchangeType column holds 0..2; A is no mine.
	/// </summary>
	public enum MineType
	{
		WoodMine,
		StoneMine,
		CopperMine,
		A
	}

	/// <summary>
	/// Job slot index 0..5 (saved as Jobs1..Jobs6).
	/// </summary>
	public enum JobsType
	{
		JobsType1,
		JobsType2,
		JobsType3,
		JobsType4,
		JobsType5,
		JobsType6
	}

	public enum KnightSelectType
	{
		Normal,
		All,
		Battlefield,
		Dispatch,
		Mission,
		Recruit,
		UsePotion,
		Train,
		StarUp,
		TrainConsume
	}

	public enum NovinceGiftType
	{
		NovinceGiftType1,
		NovinceGiftType2,
		NovinceGiftType3
	}

	public enum SignUpType
	{
		Gold,
		Gem,
		Knight
	}
}
