/*
 * Keeps per-stage progress and collected global items in one SaveObject and persists it as JSON,
 * using LitJson, in setting.dat under the persistent data folder. getStageInfo creates a record
 * for any stage asked about, so reading also adds entries. clearStage marks a stage cleared, opens
 * the next stages named in the stage JSON and writes the file. load replaces the in-memory object
 * with the file's contents, or with a fresh object when no file exists, so any unsaved change is
 * lost on a later load or getSave.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using LitJson;


[System.SerializableAttribute]
public class StageInfo {
	public string stage_id;
	public bool isClear;
	public bool isOpen;
	public bool isMine;

	public StageInfo(){
	}

	public StageInfo(string stage_id){
		this.stage_id = stage_id;
	}

	public void setClear() {
		this.isClear = true;
	}

	public void setOpen() {
		this.isOpen = true;
	}

	public void setMine() {
		this.isMine = true;
	}
}

/// <summary>
/// Root of the save file: stage records keyed by stage id, and global items keyed by item name.
/// </summary>
[System.SerializableAttribute]
public class SaveObject{
	public string type;
	public string name;

	public Dictionary<string, StageInfo> dicStageInfo;
	public Dictionary<string, ItemObject> dicItem;

	public SaveObject() {
		dicStageInfo = new Dictionary<string, StageInfo>();
		dicItem = new Dictionary<string, ItemObject>();
	}

}


public class SaveManager
{
	private string storagePath;
	private SaveObject sobj;
	public SaveManager()
	{
		sobj = new SaveObject();
		storagePath = Application.persistentDataPath + "/Tactics";
	}
	
	public void setSave(SaveObject sobj) {
		this.sobj = sobj;
		save();
	}

	public SaveObject getSave() {
		load();
		return sobj;
	}

	public void clearStage(string stage_id) {
		Dictionary<string,object> jsonData = GameSingleton.EventManager.getStageJson();
		Dictionary<string,object> info = (Dictionary<string,object>)jsonData["info"];
		// next_stage_id is read before the branch below, so it must exist even when a forced
		// target is used.
		List<object> next_stage_id = (List<object>)info["next_stage_id"];
		getStageInfo(stage_id).setClear();

		// A forced target replaces the normal unlocks for one clear and is then reset. Otherwise
		// each listed stage is opened, and the focus ends on the last one.
		if(GameManager.force_clear_stage_id != string.Empty) {
			openStage(GameManager.force_clear_stage_id);
			GameManager.stage_select_focus_id  = GameManager.force_clear_stage_id;
			GameManager.force_clear_stage_id = string.Empty;
		} else {
			foreach (string stage_name in next_stage_id) {
				openStage(stage_name);
				GameManager.stage_select_focus_id  = stage_name;
			}
		}
		save();
	}

	public void openStage(string stage_id) {
		StageInfo stageInfo = getStageInfo(stage_id);
		stageInfo.setOpen();
	}

	//セーブデータから各ステージの情報を取得
	public StageInfo getStageInfo(string stage_id) {

		if(!sobj.dicStageInfo.ContainsKey(stage_id)) {
			//新規ステージに行ったとき
			sobj.dicStageInfo[stage_id] = new StageInfo(stage_id);
		}

		return sobj.dicStageInfo[stage_id];
	}


	public int getMineCount() {
		// The loop checks stage_1 through stage_29 and counts only opened stages with a mine. Each
		// check also creates any missing record.
		int stage_max = 30;
		int count = 0;
		for (int i = 1;i < stage_max; i++) {
			string stage_id = "stage_" + i;
			StageInfo stageInfo = GameSingleton.SaveManager.getStageInfo(stage_id);
			if(stageInfo.isOpen && stageInfo.isMine) {
				count++;
			}
		}
		return count;
	}

	//セーブデータの書き込み
	private void save() {
		// The whole object is written each time, and FileMode.Create truncates the old file.
		string json_string = JsonMapper.ToJson(sobj);

		//ファイル名
		string filepath = storagePath +  "/setting.dat";
		
		if(!Directory.Exists(storagePath)) {
			Directory.CreateDirectory(storagePath);
		}
		
		Debug.Log("=== SAVE ============");
		Debug.Log(filepath);
		Debug.Log(json_string);
		
		FileStream file = new FileStream(filepath,FileMode.Create,FileAccess.Write) ;
		StreamWriter writer = new StreamWriter(file);
		writer.Write(json_string);
		writer.Flush();
		writer.Close();
		file.Close();
	}

	public void setGlobalItem(ItemObject item) {
		sobj.dicItem[item.name] = item;
	}

	public bool haveGlobalItem(string item_id) {
		return sobj.dicItem.ContainsKey(item_id);
	}

	//ItemManager入れ直し
	public void initGlobalItem() {
		Debug.Log("== init global item =======");
		foreach (string key in sobj.dicItem.Keys) {
			Debug.Log(key);
			// Entries are appended to ItemManager's global list, which is not cleared here.
			GameSingleton.ItemManager.setGlobalItem(sobj.dicItem[key]);
		}
		GameSingleton.ItemManager.updateItemView();
	}

	public void load() {
		//ファイル名
		string filepath = storagePath +  "/setting.dat";
		if(!File.Exists(filepath)) {
			//ファイルが削除されていた場合
			sobj = new SaveObject();
		} else {
			FileStream file = new FileStream(filepath,FileMode.Open,FileAccess.Read);
			StreamReader reader = new StreamReader(file, System.Text.Encoding.Default);
			try {
				string json_string = reader.ReadToEnd();
				sobj = JsonMapper.ToObject<SaveObject>(json_string);
			} finally {
				reader.Close();
				file.Close();
			}
		}
	}
}
