/*
 * An event definition taken from stage JSON: a type name plus a parameter map whose values are
 * each cast to string.
 */
using System.Collections;
using System.Collections.Generic;

public class EventObject
{
	public string type;
	public Dictionary<string,string> param;
	 
    public EventObject(string type, object param)
	{
		this.type = type;
		this.param = new Dictionary<string,string>();
		IDictionary dic =  (IDictionary)param;

		foreach (string key in dic.Keys)
		{ 
			this.param[key] = (string)dic[key];
		}
	}
}
