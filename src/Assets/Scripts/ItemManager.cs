/*
 * Tracks the items that can be collected in a stage and the items the player holds, and mirrors
 * the held items onto item buttons. setItems registers the stage's definitions by name. capture
 * adds an item to the held stage list, or to the held global list and the save data. The name mine
 * only flags the current stage's save record. The selection pairs an item name with the button
 * showing it, and updateItemView redraws three stage slots and three global slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// An item definition from stage JSON. In capture, type "stage" keeps the item in the stage list,
/// and any other type counts as global.
/// </summary>
[System.SerializableAttribute]
public class ItemObject {
	public string type;
	public string name;

	public ItemObject() {
	}

	public ItemObject(System.Collections.IDictionary dic) {
		this.type = (string)dic["type"];
		this.name = (string)dic["name"];
	}
}

public class ItemManager
{

	/// <summary>
	/// Definitions keyed by name. setItems adds to this map without clearing it, so entries from
	/// earlier stages remain.
	/// </summary>
	private Dictionary<string,ItemObject> stageItems;
	private List<ItemObject> myStageItems;
	private List<ItemObject> myGlobalItems;
	private List<ItemObject> mySpecialItems;
	private string selected_item_name = string.Empty;



	private string selected_button_object_name = string.Empty;
	public ItemManager() {
		stageItems    = new Dictionary<string, ItemObject>();
		myStageItems   = new List<ItemObject>();
		myGlobalItems = new List<ItemObject>();
	}

	public void setItems(IList list) {

		selected_item_name = string.Empty;
		selected_button_object_name = string.Empty;

		foreach (IDictionary dic in list) {
			stageItems[(string)dic["name"]] = new ItemObject(dic);
		}
		updateItemView();
	}

	//アイテムをもっているか
	public bool haveItem(string item_name) {
		//グローバルアイテムをチェック
		foreach (ItemObject item in myGlobalItems) {
			if(item_name == item.name) {
				return true;
			}
		}
		foreach (ItemObject item in myStageItems) {
			Debug.Log("gegege");
			Debug.Log(item.name);
			if(item_name == item.name) {
				return true;
			}
		}
		return false;
	}
	//アイテムをゲットしたら勝手にGlobalかStage
	//or 機雷
	public void capture(string item_name) {
		Debug.Log(item_name);
		if(item_name == "mine") {
			//あったら機雷
			GameSingleton.SaveManager.getStageInfo(GameManager.load_stage).isMine = true;
			return;
		}
		// Any name other than mine must be registered in stageItems, or this lookup throws.
		ItemObject item = stageItems[item_name];

		if(item.type == "stage") {
			myStageItems.Add(item);
		} else {
			//グローバルだったら、SaveManagerにも登録
			myGlobalItems.Add(item);
			GameSingleton.SaveManager.setGlobalItem(item);
		}
		//画面にViewを反映
		updateItemView();
	}

	//理由はよくからんない・・保存から来ちゃった場合
	public void setGlobalItem( ItemObject item) {
		myGlobalItems.Add(item);
	}

	public List<ItemObject> getGlobalItem() {
		return myGlobalItems;
	}

	//アイテムを手放す
	public void release(string item_name) {
		ItemObject target = null;
		//探す。。雑・・
		foreach (ItemObject item in myStageItems) {
			if(item.name == item_name) {
				target = item;
			}
		}

		myStageItems.Remove(target);

		//選択中のアイテムを削除
		setSelectedItem(string.Empty, string.Empty);

		updateItemView();
	}

	public void setSelectedItem(string item_name, string button_object_name) {
		//もし,選択済のアイテムがあったら(button_object_name)
		if(selected_button_object_name != string.Empty && haveItem(selected_item_name)) {
			//選択中を戻す. まだ取れるアイテムは選択してない状態に戻します。
			UnityEngine.UI.Button button = GameObject.Find(selected_button_object_name).GetComponent<UnityEngine.UI.Button>();
			// The previous button gets its plain sprite back only while its item is still held.
			Sprite spr = Resources.Load<Sprite>("Image/item/" + selected_item_name);
			button.GetComponent<Image>().sprite = spr;
		}


		//Selectボタンの状態
		if(item_name != string.Empty)
		{
			// The item's _selected sprite is shown both on the shared ItemSelectButton and on the
			// pressed button.
			Sprite spr = Resources.Load<Sprite>("Image/item/" + item_name + "_selected");
			GameObject selectObject = GameObject.Find("Canvas/ItemSelectButton");
			selectObject.GetComponent<Image>().sprite = spr;

			//押したケツ
			UnityEngine.UI.Button button = GameObject.Find(button_object_name).GetComponent<UnityEngine.UI.Button>();

			button.GetComponent<Image>().sprite = spr;
			selected_item_name = item_name;
			selected_button_object_name = button_object_name;
		} else {
			GameObject selectObject = GameObject.Find("Canvas/ItemSelectButton");
			Sprite spr = Resources.Load<Sprite>("Image/ui/item-bg");
			selectObject.GetComponent<Image>().sprite = spr;
			// The name becomes null, not empty, while the button name is kept. A later call's
			// haveItem(null) is therefore false and skips restoring the old button.
			selected_item_name = null;
		}
	
	}

	public void updateItemView() {
		Sprite no_item_spr = Resources.Load<Sprite>("Image/ui/no_item");
		// Slots 1 to 3 of both rows are first reset to the empty sprite with no item name.
		for(int i = 1; i < 4; i ++) {
			GameObject.Find("CanvasItemSelect/ButtonGlobal_" + i).GetComponent<Image>().sprite = no_item_spr;
			GameObject.Find("CanvasItemSelect/ButtonGlobal_" + i).GetComponent<ButtonImage>().item_name = string.Empty;
			GameObject.Find("CanvasItemSelect/ButtonStage_" + i).GetComponent<Image>().sprite = no_item_spr;
			GameObject.Find("CanvasItemSelect/ButtonStage_" + i).GetComponent<ButtonImage>().item_name = string.Empty;
		}

		// Held items fill the slots from 1 in the order they were gained.
		int index = 1;

		//登録順
		foreach (ItemObject item in myStageItems) {
			Sprite spr = Resources.Load<Sprite>("Image/item/" + item.name);
			GameObject buttonObj = GameObject.Find("CanvasItemSelect/ButtonStage_" + index);
			buttonObj.GetComponent<ButtonImage>().item_name = item.name;
			buttonObj.GetComponent<Image>().sprite = spr;
			index ++;
		}

		index = 1;
		foreach (ItemObject item in myGlobalItems) {
			Sprite spr = Resources.Load<Sprite>("Image/item/" + item.name);
			GameObject buttonObj = GameObject.Find("CanvasItemSelect/ButtonGlobal_" + index);
			buttonObj.GetComponent<ButtonImage>().item_name = item.name;
			buttonObj.GetComponent<Image>().sprite = spr;
			index ++;
		}
		return;



	}


	/// <summary>
	/// Compares the name with the current selection, which is null after clearing, so nothing
	/// matches then.
	/// </summary>
	public bool isSelect(string item_name) {
		if(selected_item_name != null
		   && selected_item_name == item_name) {
			return true;
		}
		return false;
	}

	public void checkGlobalItem() {
		foreach (string key in stageItems.Keys) {
			ItemObject item = stageItems[key];

			if (item.type == "global" && haveItem(item.name)) {
				GameObject itemObject = GameObject.Find(item.name);
			}
		}

	}

	/// <summary>
	/// Empties both held lists, not only the stage items. The buttons keep their sprites until
	/// updateItemView runs.
	/// </summary>
	public void clearStageItem() {
		myStageItems.Clear();
		myGlobalItems.Clear();
		setSelectedItem(string.Empty, string.Empty);
	}
}
