/*
 * Recycles instances per prefab. Each SLPoolingObject keeps its prefab, a target count, idle
 * instances in poolList and handed-out ones in usingList. Instantiate tops a known pool up to its
 * count, hands out the last idle instance and moves it to usingList. Once none are idle, every
 * handed-out instance is moved back, so the oldest is reused even if it is still showing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SLGameObjectPool : MonoBehaviour {

	public static SLGameObjectPool Instance = null;

	[Serializable]
	public class SLPoolingObject
	{
		public Transform obj;
		public int poolingNumber = 3;
		
		public List<Transform> poolList = new List<Transform>();
		public List<Transform> usingList = new List<Transform>();
	}

	public List<SLPoolingObject> poolingObjects = new List<SLPoolingObject>();

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
	}
	
	public void RegisterPoolingObject(Transform obj, int number)
	{
		SLPoolingObject po = FindPoolingObject(obj);
		if (po == null)
		{
			SLPoolingObject newPo = new SLPoolingObject();
			newPo.obj = obj;
			newPo.poolingNumber = number;
			poolingObjects.Add(newPo);
			UpdatePoolingObject(newPo);
		}
		else
		{
		}
	}

	public Transform Instantiate(Transform tf, Vector3 position, Quaternion qua)
	{
		SLPoolingObject po =  FindPoolingObject(tf);
		if (po != null)
		{
			UpdatePoolingObject(po);
			Transform retTf = null;

			if (po.poolList.Count == 0)
			{
				// For example, usingList [a, b, c] is copied backwards to poolList [c, b, a], and
				// taking the last entry gives a, the oldest.
				for (int i = (po.usingList.Count - 1); i >= 0; i --)
				{
					po.poolList.Add(po.usingList[i]);
				}
				
				po.usingList.Clear();
			}

			if (po.poolList.Count > 0)
			{
				retTf = po.poolList[po.poolList.Count - 1];
				
				po.poolList.Remove(retTf);
				po.usingList.Add(retTf);
			}
			else if (po.usingList.Count > 0)
			{
				retTf = po.usingList[0];
			}
			
			if (retTf != null)
			{
				// Particle effects are cleared and replayed. Objects without particles are turned
				// off and on again so their enable logic reruns.
				retTf.position = position;
				retTf.rotation = qua;
				//粒子系统有个BUG，就是对象会变形，必须这么做。
				if(retTf.GetComponentInChildren<ParticleSystem>()){

					retTf.GetComponentInChildren<ParticleSystem>().Clear();
					retTf.GetComponentInChildren<ParticleSystem>().Play();
				}
				else{
					retTf.gameObject.SetActive(false);
				}

				retTf.gameObject.SetActive(true);
			}

			return retTf;
		}
		else
		{
			// First use of an unknown prefab only registers a pool of one and returns null. The
			// next call gets an instance.
			RegisterPoolingObject(tf, 1);
			return null;
		}
	}

	public void UpdatePoolingObject(SLPoolingObject p)
	{
		int count = p.poolList.Count + p.usingList.Count;
		while (count < p.poolingNumber)
		{
			// This single-argument call is Unity's Object.Instantiate, not this class's pooled
			// overload.
			Transform tf = Instantiate(p.obj) as Transform;
			tf.SetParent(transform);
            tf.gameObject.SetActive(false);
			
			p.poolList.Add(tf);
			count = p.poolList.Count + p.usingList.Count;
		}
		
		// Entries destroyed elsewhere compare equal to null in Unity and are dropped here. This
		// happens after the top-up, so the pool refills on the next call.
		p.poolList.RemoveAll (m => m == null);
		p.usingList.RemoveAll (m => m == null);
	}

	public SLPoolingObject FindPoolingObject(Transform tf)
	{
		foreach (SLPoolingObject p in poolingObjects)
		{
			if (p.obj == tf)
			{
				return p;
			}
		}
		
		return null;
	}
}
