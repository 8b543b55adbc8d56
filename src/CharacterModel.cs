/*
 * Assembles and drives a DragonBones character built from swappable UI Image parts. The images are
 * hung on armature slots: replaceSlotDisplay sizes an image from its texture, and
 * callbackSuitSetupCompleted wraps the head in a container and picks a face and a head overlay
 * from the character's id, model type, sex and star count. helmetIndex records the chosen head so
 * changeRandomHead can step through the set from there. changeModelAnim plays or shakes animations
 * and sends deaths through the IEDie coroutine. That coroutine sets _isDead first, so every later
 * animation request is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System.Globalization;

public class CharacterModel : MonoBehaviour
{		
	/// <summary>
	/// Selects the vampire, elf or angel head sets in the head methods; other types fall back to
	/// the male or female sets.
	/// </summary>
	public SDConstants.CharacterModelType modelType;
	/// <summary>
	/// When set, changeModelAnim shakes the transform instead of playing armature animations, and
	/// IEDie fades the head and body images.
	/// </summary>
	public bool isFinalBossModel = false;

	public DragonBones.UnityArmatureComponent _armatureComp;
	
	public DragonBones.Slot _headSlot;
	public DragonBones.Slot _bodySlot;
	public DragonBones.Slot _leftHandSlot;
	public DragonBones.Slot _rightHandSlot;
	public DragonBones.Slot _leftWeaponSlot;
	public DragonBones.Slot _rightWeaponSlot;
	public DragonBones.Slot _leftFootSlot;
	public DragonBones.Slot _rightFootSlot;
	/// <summary>
	/// Set by IEDie; once true, changeModelAnim returns at once and stays silent.
	/// </summary>
	public bool _isDead = false;
	public int _headIndex = -1;
	/// <summary>
	/// Starts at -1; changeRandomBody turns -1 into 1 on its first call.
	/// </summary>
	public int _bodyIndex = -1;
	public int _leftHandIndex = -1;
	public int _rightHandIndex = -1;
	public int _leftWeaponIndex = -1;
	public int _rightWeaponIndex = -1;
	public int _leftFootIndex = -1;
	public int _rightFootIndex = -1;

	public Image _replaceHeadImg;
	public Image _replaceBodyImg;
	public Image _replaceHandLeftImg;
	public Image _replaceHandRightImg;
	public Image _replaceFootLeftImg;
	public Image _replaceFootRightImg;
	public Image _replaceEquipLeftImg;
	public Image _replaceEquipRightImg;

	public GameObject headContainer;

	public bool _facingRight = true;

	public int linkedCharacterId;	//SDDataManager中列表Id
    public int linkedCharacterHashcode;
	/// <summary>
	/// Last chosen head index. It is written by both callbackSuitSetupCompleted and
	/// changeRandomHead, and the latter derives the next index from it.
	/// </summary>
	public int helmetIndex = 0;	//捏脸时用到，field：helmetIndex

	public bool isModelAlignBottom = false;	//男性头部没法将锚点设置为底部中心，需要特殊处理
	public bool isEnemy = false;
	public bool isBoss = false;

	protected float scaleRatio = 5f;
	/// <summary>
	/// Texture pixels per UI unit in replaceSlotDisplay; a 200x300 pixel texture becomes a 2x3
	/// sizeDelta.
	/// </summary>
	protected float PixelImgToImgRatio = 100;
    
    protected const string EMPTY_FILE_ROOT = "Sprites/empty";
    protected const string EQUIP_FILE_ROOT = "Sprites/EquipImage/";

	void Start ()
	{
	}

	/// <summary>
	/// Destroy only takes effect at the end of the frame. Nulling the field now makes the next
	/// callbackSuitSetupCompleted build a fresh container instead of reusing the doomed one.
	/// </summary>
	void OnEnable() {
        // 动态生成的gameObject 有时候会出现移上去的bug!!
        if (headContainer && headContainer.transform.childCount == 0)
        {
            UnityEngine.Object.Destroy(headContainer);
            headContainer = null;
        }
	}

	/// <summary>
	/// Empty in this class; as a virtual method, a derived class can supply the body.
	/// </summary>
	public virtual void setupSlot() {
	}

	/*
	 * 专门为 角色卡牌展示 玩家卡牌界面 使用的接口
	 * 修改值后，或者直接使用这些值能更换角色身上的 （头、身体、左手、右手、左脚、右脚）的 图片	
	 */
    public virtual void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale) {		
	}

    /*
     * 动态图像合成完成后进行的回调函数
     */
    public void callbackSuitSetupCompleted() {
        // The container is created beside the head image, under the same parent, so that moving
        // the image into it keeps the image's place in the hierarchy.
        if (!headContainer) {// 不能使用 unity null 判断 会brokenable
            headContainer = new GameObject();
            headContainer.name = "HeadContainer";
            headContainer.transform.SetParent(_replaceHeadImg.transform.parent);
            headContainer.transform.localPosition = Vector3.zero;
            headContainer.transform.localScale = Vector3.one;
        }
        _replaceHeadImg.transform.SetParent(headContainer.transform);
        // From here the head slot shows the container rather than the bare image, so the face and
        // the overlay child move together with the head bone.
        _headSlot.display = headContainer.gameObject;

        _replaceHeadImg.gameObject.SetActive(true);
        _replaceHeadImg.transform.localPosition = new Vector3(0.0f, 0, 0.0f);
        _replaceHeadImg.transform.localScale = new Vector3(1f, 1f, 1f);

        // Rand receives the range bounds, the character id and a further number. The face sprite
        // has three outcomes: above 95 picks one of faces 1..38, a second draw below 33 picks
        // face03, and anything else gets face05.
        if (SDDataManager.Rand(1, 100, (int)linkedCharacterId, 113) > 95)
        {
            int rantFace2 = SDDataManager.Rand(1, 38, (int)linkedCharacterId, 111);
            // Pads single digits to two places: 7 loads face07, while 12 loads face12.
            if (rantFace2 < 10)
            {
                _replaceHeadImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/face/face0" + rantFace2);
            }
            else
            {
                _replaceHeadImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/face/face" + rantFace2);
            }
        }
        else if (SDDataManager.Rand(1, 100, (int)linkedCharacterId, 113) < 33)
        {
            _replaceHeadImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/face/face03");
        }
        else
        {
            _replaceHeadImg.sprite = Resources.Load<Sprite>("Sprites/AnimationImage/face/face05");
        }
        // The overlay lives in a child named "head". It is reused if present, otherwise created
        // with an Image, so repeated calls never stack overlays.
        Transform headBaseTrans = _replaceHeadImg.transform.Find("head");
        Image faceFaceImg = null;
        if (headBaseTrans == null)
        {
            GameObject headBaseGO = new GameObject();
            headBaseTrans = headBaseGO.transform;
            headBaseTrans.name = "head";
            headBaseTrans.transform.SetParent(_replaceHeadImg.transform);
            headBaseTrans.transform.localPosition = Vector3.zero;
            headBaseTrans.transform.localScale = Vector3.one;
            faceFaceImg = headBaseTrans.gameObject.AddComponent<Image>();
        }
        else
        {
            faceFaceImg = headBaseTrans.gameObject.GetComponent<Image>();
        }

        // With a zero hashcode the star count stays 0 and the hero data is looked up with no
        // upgrades.
        int starNum = 0;
        if (linkedCharacterHashcode != 0)
        {
            starNum = PersistentSingleton<SDDataManager>.Instance.getStarNumUpgradeTimes(linkedCharacterHashcode); //模型上没有这种不要紧，现在id就是模型id
        }
        SDDataManager.ROHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID((int)linkedCharacterId, starNum);
        // This default stays in effect only if no branch below replaces it.
        Vector2 offset = new Vector3(0, 0.053f, 0); // center
        // Types 6, 8 and 9 draw from a fixed range of 1..6 whatever the sex or stars.
        if (modelType == SDConstants.CharacterModelType.CharacterModelType6)
        {
            int randInx = SDDataManager.Rand(1, 6, (int)linkedCharacterId, 9);
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/vampireHead/a" + randInx;
            offset = getVampireHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        else if (modelType == SDConstants.CharacterModelType.CharacterModelType8)
        {
            int randInx = SDDataManager.Rand(1, 6, (int)linkedCharacterId, 9);
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/elfHead/a" + randInx;
            offset = getElfHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        else if (modelType == SDConstants.CharacterModelType.CharacterModelType9)
        {
            int randInx = SDDataManager.Rand(1, 6, (int)linkedCharacterId, 9);
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/angelHead/a" + randInx;
            offset = getAngelHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        else if (heroData.isMale)
        {
            // Star counts 1 to 5 narrow the draw to bands of about eleven indexes, for example 3
            // stars gives 22..33. Any other star count keeps the full 1..55 draw.
            int randInx = SDDataManager.Rand(1, 55, (int)linkedCharacterId, 9);
            if (heroData.starNum == 1)
            {
                randInx = SDDataManager.Rand(1, 11, (int)linkedCharacterId, 9);
            }
            else if (heroData.starNum == 2)
            {
                randInx = SDDataManager.Rand(12, 22, (int)linkedCharacterId, 9);
            }
            else if (heroData.starNum == 3)
            {
                randInx = SDDataManager.Rand(22, 33, (int)linkedCharacterId, 9);
            }
            else if (heroData.starNum == 4)
            {
                randInx = SDDataManager.Rand(33, 44, (int)linkedCharacterId, 9);
            }
            else if (heroData.starNum == 5)
            {
                randInx = SDDataManager.Rand(44, 55, (int)linkedCharacterId, 9);
            }
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/maleHead/a" + randInx;
            offset = getMaleHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        else
        {
            // Same banding as the male branch over 1..40, in bands of eight, for example 2 stars
            // gives 9..16.
            int randInx = SDDataManager.Rand(1, 40, (int)linkedCharacterId, 9);
            if (heroData.starNum == 1)
            {
                randInx = SDDataManager.Rand(1, 8, (int)linkedCharacterId, 9);
            }
            else if (heroData.starNum == 2)
            {
                randInx = SDDataManager.Rand(9, 16, (int)linkedCharacterId, 9);
            }
            else if (heroData.starNum == 3)
            {
                randInx = SDDataManager.Rand(17, 24, (int)linkedCharacterId, 9);
            }
            else if (heroData.starNum == 4)
            {
                randInx = SDDataManager.Rand(25, 32, (int)linkedCharacterId, 9);
            }
            else if (heroData.starNum == 5)
            {
                randInx = SDDataManager.Rand(33, 40, (int)linkedCharacterId, 9);
            }
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/femaleHead/a" + randInx;
            offset = getFemaleHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        // The overlay is made 0.13 wider and 0.1 taller than the head image. preserveAspect then
        // keeps the sprite's proportions inside that box.
        Vector2 origImgSize = _replaceHeadImg.GetComponent<RectTransform>().sizeDelta;
        faceFaceImg.GetComponent<RectTransform>().sizeDelta = new Vector2(origImgSize.x + 0.13f, origImgSize.y + 0.1f);
        faceFaceImg.preserveAspect = true;
        faceFaceImg.GetComponent<RectTransform>().localPosition = offset;

        // Shrinks the whole parent controller to 0.8 on x and y; it needs a
        // CharacterModelController above this object.
        this.gameObject.GetComponentInParent<CharacterModelController>().transform.localScale = new Vector3(0.8f, 0.8f, 1f);
    }

    /// <summary>
    /// Empty in this class; a derived class can override it. Update calls it on the Space key.
    /// </summary>
    public virtual void changeRandomSuit() {
	}

	/// <summary>
	/// Steps to the next head instead of drawing one. Each set wraps by its own modulus; for
	/// vampires, index 5 becomes (5 % 5) + 1 = 1 and index 3 becomes 4.
	/// </summary>
	public void changeRandomHead() {
		Transform headBaseTrans = _replaceHeadImg.transform.Find("head");
		Image faceFaceImg = null;
		// Finds or creates the "head" overlay child exactly as callbackSuitSetupCompleted does.
		if (headBaseTrans == null) {
			GameObject headBaseGO = new GameObject();
			headBaseTrans = headBaseGO.transform;
			headBaseTrans.name = "head";
			headBaseTrans.transform.SetParent (_replaceHeadImg.transform);
			headBaseTrans.transform.localPosition = Vector3.zero;
			headBaseTrans.transform.localScale = Vector3.one;
			faceFaceImg = headBaseTrans.gameObject.AddComponent<Image>();
        } else {
            faceFaceImg = headBaseTrans.gameObject.GetComponent<Image>();
		}

        int starNum = 0;
        if (linkedCharacterHashcode != 0)
        {
            starNum = PersistentSingleton<SDDataManager>.Instance.getStarNumUpgradeTimes(linkedCharacterHashcode);
        }
        SDDataManager.ROHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(linkedCharacterId, starNum); //模型上没有这种不要紧，现在id就是模型id
        Vector2 offset = new Vector3(0, 0.053f, 0); // center
        if (modelType == SDConstants.CharacterModelType.CharacterModelType6)
        {
            int randInx = (helmetIndex % 5) + 1;
            helmetIndex = randInx;
            offset = getVampireHeadOffset(randInx);
            string faceFileResourceName = "Sprites/AnimationImage/vampireHead/a" + randInx;
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        else if (modelType == SDConstants.CharacterModelType.CharacterModelType8)
        {
            int randInx = (helmetIndex % 9) + 1;
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/elfHead/a" + randInx;
            offset = getElfHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        else if (modelType == SDConstants.CharacterModelType.CharacterModelType9)
        {
            int randInx = (helmetIndex % 9) + 1;
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/angelHead/a" + randInx;
            offset = getAngelHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        else if (heroData.isMale)
        {
            // Male heads cycle through 1..54 here: 54 wraps to 1.
            int randInx = (helmetIndex % 54) + 1;
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/maleHead/a" + randInx;
            offset = getMaleHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }
        else
        {
            // Female heads cycle through 1..39 here: 39 wraps to 1.
            int randInx = (helmetIndex % 39) + 1;
            helmetIndex = randInx;
            string faceFileResourceName = "Sprites/AnimationImage/femaleHead/a" + randInx;
            offset = getFemaleHeadOffset(randInx);
            faceFaceImg.sprite = Resources.Load<Sprite>(faceFileResourceName);
        }

        Vector2 origImgSize = _replaceHeadImg.GetComponent<RectTransform>().sizeDelta;
		faceFaceImg.GetComponent<RectTransform>().sizeDelta = new Vector2(origImgSize.x + 0.13f, origImgSize.y+ 0.1f);
        faceFaceImg.preserveAspect = true;
        faceFaceImg.GetComponent<RectTransform> ().localPosition = offset;

        // Reapplies the 0.8 controller scale, as callbackSuitSetupCompleted does.
        this.gameObject.GetComponentInParent<CharacterModelController>().transform.localScale = new Vector3(0.8f, 0.8f, 1f);
    }

	public void changeRandomBody() {
		// Traced from -1 the sequence is 1, 3, 5, 2, 4, 1, ... because it adds one before and
		// after the modulo.
		_bodyIndex = (_bodyIndex + 1) % 5 + 1;
		// Rebuilding the suit is left to SetupSuit, which is empty in this class.
		SetupSuit();
	}

    public virtual void SetupSuit() {
	}
	
	/// <summary>
	/// The hurt animation plays at half speed and everything else at normal speed. The time scale
	/// is set before Play, so it also carries over into looping plays.
	/// </summary>
	public void changeModelAnim(string animName, bool isLoop = false){
        if (_isDead) {
            return;
        }
        if (isFinalBossModel)
        {
            // For the final boss model these four animation names only produce a 0.3 second
            // DOTween shake of the transform.
            if (animName == SDConstants.AnimName_HURT || animName == SDConstants.AnimName_ATTACK || animName == SDConstants.AnimName_ATTACK_ENEMY||animName == SDConstants.AnimName_DIE)
            {
                transform.DOShakePosition(0.3f, new Vector3(20.0f, 20.0f, 20.0f));
            }
        }
        else if (_armatureComp != null) {
            if (animName == SDConstants.AnimName_HURT)
            {
                _armatureComp.animation.timeScale = 0.5f;
            }
            else
            {
                _armatureComp.animation.timeScale = 1f;
            }
            if (isLoop) {
                // A play count of 0 makes DragonBones loop the animation without end.
                _armatureComp.animation.Play(animName, 0);
            } else {
                if (animName == SDConstants.AnimName_ATTACK)
                {
                    _armatureComp.animation.Play(animName, 1); // 1 played once 0 可循环
                }
                else if (animName == SDConstants.AnimName_DIE)
                {
                    // Death is not played directly: the coroutine marks the model dead, hides the
                    // parts and holds the final pose.
                    StartCoroutine(IEDie(animName));
                }
                else
                {
                    _armatureComp.animation.Play(animName, 1);
                }
            }
        }
	}

	/// <summary>
	/// Must be started with StartCoroutine, as changeModelAnim does. _isDead is set before any
	/// yield, so no later animation call can interrupt the death sequence.
	/// </summary>
	public IEnumerator IEDie(string animName) {
		_isDead = true;
		if (isFinalBossModel) {
		} else {
			// Hides every replacement part image and plays the death animation once. resetToPose
			// is false so the armature stays where the animation leaves it.
			setReplaceImgsState (false);
			_armatureComp.animation.Play(animName, 1).resetToPose=false;
			yield return new WaitForSeconds((0.5f)); //1=1000毫秒;
		}

        if (isEnemy)
        {
            if (isFinalBossModel)
            {
                // The final boss model skips both the hiding and the first wait, and only fades
                // its head and body images.
                playBossFadeAnim();
            }
            else if (isBoss)
            {
                // A boss freezes on the last frame at once and then waits 2 seconds before the
                // coroutine ends.
                _armatureComp.animation.GotoAndStopByProgress(animName, 1f).resetToPose = false;
                yield return new WaitForSeconds((2f)); //1=1000毫秒;
            }
            else
            {
                // A normal enemy lets the animation run 0.8 more seconds before freezing on its
                // last frame.
                yield return new WaitForSeconds((0.8f)); //1=1000毫秒;
                _armatureComp.animation.GotoAndStopByProgress(animName, 1f).resetToPose = false;
            }
        } else {
			// A non-enemy freezes on the last frame right after the 0.5 second wait.
			_armatureComp.animation.GotoAndStopByProgress(animName,1f).resetToPose=false;
		}
	}

    /// <summary>
    /// Flips only when the requested side differs from _facingRight, so repeated calls with the
    /// same value never flip twice. An x scale of 0.8 becomes -0.8; z is forced to 1.
    /// </summary>
    public void setFaceDir(bool isFacingRight)
    {
        if (_facingRight)
        {
            if (!isFacingRight)
            {
                _facingRight = false;
                transform.localScale = new Vector3(-1 * transform.localScale.x, transform.localScale.y, 1);
            }
        }
        else
        {
            if (isFacingRight)
            {
                _facingRight = true;
                transform.localScale = new Vector3(-1 * transform.localScale.x, transform.localScale.y, 1);
            }
        }
    }

    /// <summary>
    /// Key presses change the model only when an armature component is assigned: Space for the
    /// suit, H for the head, B for the body.
    /// </summary>
    void Update()
	{
		if (_armatureComp != null) {
			if (Input.GetKeyDown (KeyCode.Space)) {
				changeRandomSuit ();
			}
			if (Input.GetKeyDown (KeyCode.H)) {
				changeRandomHead ();
			}
			if (Input.GetKeyDown (KeyCode.B)) {
				changeRandomBody ();
			}
		}	
	}

	/// <summary>
	/// Each image is checked with Unity's bool test first, so unassigned or destroyed parts are
	/// skipped. IEDie passes false to hide all eight parts at death.
	/// </summary>
	public void setReplaceImgsState(bool state) {
		if (_replaceHeadImg) {
            _replaceHeadImg.gameObject.SetActive (state);
		}
		if (_replaceBodyImg) {
			_replaceBodyImg.gameObject.SetActive (state);
		}
		if (_replaceHandLeftImg) {
			_replaceHandLeftImg.gameObject.SetActive (state);
		}
		if (_replaceHandRightImg) {
			_replaceHandRightImg.gameObject.SetActive (state);
		}
		if (_replaceFootLeftImg) {
			_replaceFootLeftImg.gameObject.SetActive (state);
		}
		if (_replaceFootRightImg) {
			_replaceFootRightImg.gameObject.SetActive (state);
		}
        if (_replaceEquipLeftImg)
        {
            _replaceEquipLeftImg.gameObject.SetActive(state);
        }
        if (_replaceEquipRightImg)
        {
            _replaceEquipRightImg.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// Fades only the head and body images to zero alpha over 0.5 seconds with DOTween. The other
    /// parts keep their alpha.
    /// </summary>
    public void playBossFadeAnim()
    {
        if (_replaceHeadImg)
        {
            _replaceHeadImg.DOFade(0f, 0.5f);
        }
        if (_replaceBodyImg)
        {
            _replaceBodyImg.DOFade(0f, 0.5f);
        }
    }

    /// <summary>
    /// Needs an image with a sprite and texture. The size comes from the whole texture's pixel
    /// dimensions divided by PixelImgToImgRatio, and then the image is placed as the slot's
    /// display.
    /// </summary>
    public void replaceSlotDisplay(Image img, DragonBones.Slot slot) {
        //IMPORTANT 获取sprite 非image.以下方式可以获取到精确的 (x, y) 值 而不是 rect().height 一类四舍五入后的 值
        float w = img.sprite.texture.width;
        float h = img.sprite.texture.height;
        img.rectTransform.sizeDelta = new Vector2(w / PixelImgToImgRatio, h / PixelImgToImgRatio);
        slot.display = img.gameObject;
    }

	/// <summary>
	/// Reads the "handheld" CSV and linearly scans for the first row whose parsed id equals the
	/// given id. It returns the "image" value, or an empty string when no row matches.
	/// </summary>
	public string getHandheldImageName(int id) {
		string imageName = string.Empty;
		List<Dictionary<string, string>> rows = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("handheld");
		for (int i = 0; i < rows.Count; i++) {
			Dictionary<string, string> row = rows [i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger(row ["id"]) == id) {
				imageName = row ["image"];
				break;
			}
		}
		return imageName;
	}

	/// <summary>
	/// Indexes 1 to 5 have their own offsets; any other value gets the centre default (0, 0.053).
	/// </summary>
	public Vector3 getVampireHeadOffset(int randInx) {
		Vector3 offset = new Vector3 (0, 0.053f, 0); // center
		if (randInx == 1) {
			offset = new Vector3 (0f, 0.0361f, 0f);
		} else if (randInx == 2) {
			offset = new Vector3 (-0.0044f, 0.037f, 0f);
		} else if (randInx == 3) {
			offset = new Vector3 (-0.0017f, 0.0421f, 0f);
		} else if (randInx == 4) {
			offset = new Vector3 (-0.0119f, 0.0214f, 0f);
		} else if (randInx == 5) {
			offset = new Vector3 (-0.0054f, 0.0421f, 0f);
		}
		return offset;
	}

	/// <summary>
	/// Indexes 1 to 9 have their own offsets; anything else gets the centre default.
	/// </summary>
	public Vector3 getElfHeadOffset(int randInx) {
		Vector3 offset = new Vector3 (0, 0.053f, 0); // center
		if (randInx == 1) {
			offset = new Vector3 (0.0034f, 0.0718f, 0f);
		} else if (randInx == 2) {
			offset = new Vector3 (0.0122f, 0.0379f, 0f);
		} else if (randInx == 3) {
			offset = new Vector3 (0.0030f, 0.0519f, 0f);
		} else if (randInx == 4) {
			offset = new Vector3 (0.0068f, 0.0379f, 0f);
		} else if (randInx == 5) {
			offset = new Vector3 (0.0024f, 0.0110f, 0f);
		} else if (randInx == 6) {
			offset = new Vector3 (0.0113f, 0.0038f, 0f);
		} else if (randInx == 7) {
			offset = new Vector3 (-0.0116f, 0.0491f, 0f);
		} else if (randInx == 8) {
			offset = new Vector3 (-0.0010f, 0.0642f, 0f);
		} else if (randInx == 9) {
			offset = new Vector3 (-0.0353f, 0.0545f, 0f);
		}
		return offset;
	}

	/// <summary>
	/// Indexes 1 to 9 have their own offsets; anything else gets the centre default.
	/// </summary>
	public Vector3 getAngelHeadOffset(int randInx) {
		Vector3 offset = new Vector3 (0, 0.053f, 0); // center
		if (randInx == 1) {
			offset = new Vector3 (-0.0215f, 0.0459f, 0f);
		} else if (randInx == 2) {
			offset = new Vector3 (-0.0000f, 0.0483f, 0f);
		} else if (randInx == 3) {
			offset = new Vector3 (-0.0070f, 0.0815f, 0f);
		} else if (randInx == 4) {
			offset = new Vector3 (-0.0183f, 0.0436f, 0f);
		} else if (randInx == 5) {
			offset = new Vector3 (-0.0265f, 0.0380f, 0f);
		} else if (randInx == 6) {
			offset = new Vector3 (-0.0100f, 0.0707f, 0f);
		} else if (randInx == 7) {
			offset = new Vector3 (-0.0049f, 0.0489f, 0f);
		} else if (randInx == 8) {
			offset = new Vector3 (0.0061f, 0.0486f, 0f);
		} else if (randInx == 9) {
			offset = new Vector3 (-0.0205f, 0.0484f, 0f);
		}
		return offset;
	}

	/// <summary>
	/// Offsets come from the "maleHeadOffset" CSV. The index column is compared as text, so "7"
	/// matches 7 but "07" would not. The first matching row wins; with no match the centre default
	/// is returned.
	/// </summary>
	public Vector3 getMaleHeadOffset(int randInx) {
		Vector3 offset = new Vector3 (0, 0.053f, 0); // center
		List<Dictionary<string, string>> rows = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("maleHeadOffset");
		for (int i = 0; i < rows.Count; i++)
		{
			Dictionary<string, string> row = rows[i];
			if (row["index"] == randInx.ToString())
			{
				// float.Parse uses the invariant culture, so values written with a dot read the
				// same on any locale.
				offset = new Vector3(float.Parse(row["offsetX"], CultureInfo.InvariantCulture), float.Parse(row["offsetY"], CultureInfo.InvariantCulture), 0f);
				break;
			}
		}
		return offset;
	}

	/// <summary>
	/// Works like getMaleHeadOffset but reads the "femaleHeadOffset" CSV, again parsing with the
	/// invariant culture and falling back to the centre default.
	/// </summary>
	public Vector3 getFemaleHeadOffset(int randInx) {
		Vector3 offset = new Vector3 (0, 0.053f, 0); // center
        List<Dictionary<string, string>> rows = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("femaleHeadOffset");
        for (int i = 0; i < rows.Count; i++)
        {
            Dictionary<string, string> row = rows[i];
            if (row["index"] == randInx.ToString())
            {
                offset = new Vector3(float.Parse(row["offsetX"], CultureInfo.InvariantCulture), float.Parse(row["offsetY"], CultureInfo.InvariantCulture), 0f);
                break;
            }
        }
        return offset;
	}
}
