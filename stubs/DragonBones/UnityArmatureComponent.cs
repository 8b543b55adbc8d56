// Stand-in for DragonBones' Unity armature renderer (UnityArmatureComponent, Armature, Slot): holds the armature's slots and
// what each slot displays; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
	public class UnityArmatureComponent : MonoBehaviour
	{
		Armature m_Armature;
		Animation m_Animation;

		public Armature armature
		{
			get { return m_Armature ?? (m_Armature = new Armature()); }
		}

		public Animation animation
		{
			get { return m_Animation ?? (m_Animation = new Animation(this)); }
		}
	}

	public class Armature
	{
		readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

		// The armature's data is not here, so each slot the game asks for exists, made on first request.
		public Slot GetSlot(string name)
		{
			Slot slot;
			if (!slots.TryGetValue(name, out slot))
				slots[name] = slot = new Slot();
			return slot;
		}
	}

	public class Slot
	{
		public object display { get; set; }
	}
}
