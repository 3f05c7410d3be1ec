/*
 * Holds the current stage's data, parsed from a JSON text asset under EventMap/, and dispatches
 * named events to scenario classes. setStage builds EventObjects from the event section, stores
 * stage variables, hands the items list to ItemManager and picks the camera clear mode.
 * initEventTarget separately indexes scene objects tagged EventTarget by name. fireEvent creates
 * an instance of the class named by the event's type through reflection, marks StatusManager as
 * busy with an effect, and runs the scenario. A string variable store that other classes read and
 * write also lives here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System;

public class EventManager
{
	/// <summary>
	/// The whole parsed stage file; HintManager and SaveManager read it through getStageJson.
	/// </summary>
	private Dictionary<string,object> jsonData;
	private Dictionary<string,EventObject> dicEventObject;
	private Dictionary<string,GameObject> dicEventTarget;
	private Dictionary<string,string> dicVariable;


	int currentComponentIndex = -1;
	
	public EventManager()
	{
		dicEventObject = new Dictionary<string,EventObject>();
		dicEventTarget = new Dictionary<string,GameObject>();
		dicVariable    = new Dictionary<string,string>();
	}
	
	//JSON読み込み
	public void setStage(string stage_id)
	{
		TextAsset loadTextAsset = Resources.Load("EventMap/" + stage_id) as TextAsset;

		// The asset must exist: when it is missing, loadTextAsset is null and this line throws.
		jsonData = Json.Deserialize(loadTextAsset.text) as Dictionary<string,object>;

		dicEventObject.Clear();
		IDictionary json_data = (IDictionary)jsonData["event"];
		foreach (string key in json_data.Keys) {
			IDictionary event_param = (IDictionary)json_data[key];
			dicEventObject[key] = new EventObject((string)event_param["type"],event_param["param"]);
		}

		//ステージ固有の変数の定義
		if(jsonData.ContainsKey("var")) {
			// Variables are not cleared here, so values set earlier stay unless clearVar runs or
			// the file redefines the same key.
			IDictionary var_data = (IDictionary)jsonData["var"];
			foreach (string key in var_data.Keys) {
				setVar(key, (string)var_data[key]);
			}
		}

		//拾得物の情報をセット
		GameSingleton.ItemManager.setItems((IList)jsonData["items"]);

		Dictionary<string,object> info = (Dictionary<string,object>)jsonData["info"];
		string skybox = string.Empty;
		if(info.ContainsKey("skybox")) {
			skybox = (string)info["skybox"];
		}

		// With no skybox key, the camera uses the skybox. The value "black" gives a solid color,
		// and any other value leaves the camera unchanged.
		if(skybox == string.Empty) {
		GameObject.Find("MainCamera").GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
		} else if(skybox == "black") {
		GameObject.Find("MainCamera").GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
		}

   }


	//EventTargetの設定
	public void initEventTarget()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("EventTarget");
		dicEventTarget.Clear();
		
		foreach (GameObject obj in objs) {
		EventTarget target = obj.GetComponentInChildren<EventTarget>();
			Debug.Log(target.name);
			// The key is the EventTarget component's object name, so when two targets share a name
			// only the last one found is kept.
			dicEventTarget[target.name] =  target.transform.gameObject;
		}
	}


	public EventObject getEvent(string name)
	{	
		return dicEventObject[name];
	}
	
	//EventTargetのgetterコンポーネント
	public GameObject getTargetGameObject(string target_name)
	{
		if(!dicEventTarget.ContainsKey(target_name)) {
			Debug.Log("target key " + target_name + " is not found!");
		}
		// A missing name is only logged; this lookup then throws KeyNotFoundException.
		return dicEventTarget[target_name];
	}

	public void fireEvent(string name, GameObject gameObj)
	{
		if(!dicEventObject.ContainsKey(name)) {
			Debug.Log("イベント:" + name + "は見つかりません");
			return;
		}

		//イベントオブジェクトの定義を買ってくる
		EventObject event_obj = dicEventObject[name];
		//何もType=ステータス変更無ければ抜ける。
		if(event_obj.type == string.Empty) {
			return;
		}
		
		//Type ClasssFinder
		Type type = Type.GetType(event_obj.type);
		//シナリオのインスタンス作成
		Scenario scenario = (Scenario)Activator.CreateInstance(type);

		
		//演出フラグをたてる。入力をおろさない。
		GameSingleton.StatusManager.isNowEffect = true;

		//スクリプトにgameObjectをセット
		scenario.setGameObject(gameObj);

		//Event定義のパラメータをセット
		scenario.setParam(event_obj.param);
		
		//実行
		scenario.fire();
	}

	public Dictionary<string,object> getStageJson() {
		return jsonData;
	}

	public void setVar(string key, string value) {
		dicVariable[key] = value;
	}

	/// <summary>
	/// Reading an unknown key stores and returns an empty string, so the key exists from then on.
	/// </summary>
	public string getVar(string key) {
		if(!dicVariable.ContainsKey(key)) {
			dicVariable[key] = string.Empty; 
		}
		return dicVariable[key];
	}

	public void clearVar() {
		dicVariable.Clear();
	}
}
