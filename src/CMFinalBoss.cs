/*
 * Provides a final boss model that swaps no slot images. setupSlot and changeRandomSuit do
 * nothing, and initCharacterModel only sets the X and Y scale to scale times scaleRatio before
 * calling the empty changeRandomSuit.
 */
using DragonBones;
using UnityEngine;

//------------------------------------
//人物模型
//------------------------------------
public class CMFinalBoss : CharacterModel
{
    public override void setupSlot()
    {
        if (_armatureComp != null)
        {
        }
    }

    public override void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale)
    {
        transform.localScale = new Vector3(scale * scaleRatio, scale * scaleRatio, 1.0f);
        changeRandomSuit();
    }

    public override void changeRandomSuit()
    {
    }
}
