/*
 * Keeps the draw order of its child sprites in line with their priority values. initList collects
 * each child's spriteBase, and updatePriority re-sorts them and rewrites their sibling indices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class spriteLayer : SingletonMonoBehaviour<spriteLayer>{
	private List<spriteBase> spriteList = new List<spriteBase> ();

	private struct sortPri
	{
		public int order;
		public int priority;
	}
	void Start () {
		initList ();
	}

	public void initList()
	{
		spriteList.Clear();
		for (int i = 0; i < this.transform.childCount; i++) {
			spriteList.Add (this.transform.GetChild (i).gameObject.GetComponent<spriteBase> ());
		}
	}

	public void updatePriority()
	{
		List<sortPri> sortlist = new List<sortPri>( );

		// priorityの直接比較だと前後関係がおかしくなる場合があるので
		for( int i = spriteList.Count-1; i >= 0; --i ) 
		{
			sortPri tmp = new sortPri();
			tmp.order 	  = i;
			tmp.priority  = spriteList[i].priority;
			//envEffは別枠で処理
			if (spriteList[i].name == "EnvEff")
			{
				// The EnvEff object sorts as priority 5, whatever its own value is.
				tmp.priority = 5;
			}
			sortlist.Add( tmp );
		}

		// Sorts in descending order, so the highest priority gets sibling index 0, which Unity UI
		// draws behind later siblings.
		sortlist.Sort( (a,b)=>b.priority - a.priority );
		for(int i= 0; i < spriteList.Count; ++i )
		{
			// order holds each entry's index in spriteList.
			spriteList[ sortlist[i].order ].transform.SetSiblingIndex( i );
		}
	}
}
