/*
 * Helper each Effect subclass here calls in its constructor to lay caller settings over its
 * defaults.
 */
using System.Collections.Generic;

public static class Libs
{
	//連想配列を継げるメソッド。newParamにパラメーターあった場合はそっちで上書き
	public static Dictionary<string,object> mergeParam(Dictionary<string,object> baseParam, Dictionary<string,object> newParam)
	{
		// Edits baseParam in place; keys only in newParam are added, such as target_object.
		foreach(string key in newParam.Keys){
			baseParam[key] = newParam[key];
		}
		return baseParam;
	}
}
