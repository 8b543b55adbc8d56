/*
 * Holds Inspector-set dialog lists and exposes the component through a static Instance assigned in
 * Awake. createADialog builds a list from one packed string.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SLDialogsManager : MonoBehaviour {

	public static SLDialogsManager Instance = null;

	public List<SLSceneDialog_Dialog> dialogs_hire_part1;
	public List<SLSceneDialog_Dialog> dialogs_hire_part2;
	public List<SLSceneDialog_Dialog> dialogs_hire_part3;
	public List<SLSceneDialog_Dialog> dialogs_game_start;
	public List<SLSceneDialog_Dialog> dialogs_deco_part1;
	public List<SLSceneDialog_Dialog> dialogs_deco_part2;
	public List<SLSceneDialog_Dialog> dialogs_deco_part3;
	public List<SLSceneDialog_Dialog> dialogs_target;
	public List<SLSceneDialog_Dialog> dialogs_pass100_part1;
	public List<SLSceneDialog_Dialog> dialogs_pass100_part2;
	public List<SLSceneDialog_Dialog> dialogs_rebornEnterCongress;
	public List<SLSceneDialog_Dialog> dialogs_9reborn_ending;


	//拼接字符串
	public List<SLSceneDialog_Dialog> createADialog(string content, bool showHeadImage = true){
		List<SLSceneDialog_Dialog> list = new List<SLSceneDialog_Dialog>();
		// Entries are split on '|' and each entry on ':', so "A:[hi]|NULL:[yo]" gives two lines
		// titled A and empty, with contents hi and yo. The content drops its first and last
		// characters, and only the text up to a second ':' is kept.
		string[] all = content.Split('|');
		for (int i = 0; i < all.Length; i ++) {
			string str = all[i];
			string[] test = str.Split(':');
			string title = test[0];
			if(title == "NULL")
			{
				title = string.Empty;
			}
			string content1 = test[1].Substring(1,test[1].Length-2);
			SLSceneDialog_Dialog ssd_d = new SLSceneDialog_Dialog();
			ssd_d.title = title;
			ssd_d.showHeadImage = true;
			if(!showHeadImage){
				ssd_d.showHeadImage = false;
			}
			if(i % 2 == 0){
				ssd_d.isDirectionInTheLeft = true;
			}else{
				ssd_d.isDirectionInTheLeft = true;
			}
			ssd_d.content = content1;
			list.Add(ssd_d);
		}
		return list;
	}

	public void Awake()
	{
		// The last SLDialogsManager to wake becomes Instance.
		Instance = this;
	}

}
