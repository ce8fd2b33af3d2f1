/*
 * Gathers the ObjGroup components of its children and grandchildren, ordered by name, so the
 * gimmick events of a whole stage can be found by name. GetGimmicEvent walks each group's list in
 * that order and returns the first event whose GameObject name matches, or null. _GetGimmicEvent
 * instead indexes the EventList dictionary, so a missing key throws KeyNotFoundException rather
 * than returning null.
 */
using UnityEngine;
using System.Linq;
using System;

public class StageGroup : MonoBehaviour {
	
	private System.Collections.Generic.List<ObjGroup> obj_group = new System.Collections.Generic.List<ObjGroup>();
	public System.Collections.Generic.List<ObjGroup> eventlist{
		get{return obj_group;}
	}

	private System.Collections.Generic.Dictionary<string,GimmicEventBase> _eventlist = new System.Collections.Generic.Dictionary<string,GimmicEventBase>();
	public System.Collections.Generic.Dictionary<string,GimmicEventBase> EventList{
		get{return _eventlist;}
	}

	void Awake () {
		foreach (Transform child in transform.Cast<Transform>().OrderBy( t=> t.name )) {
			ObjGroup ObjG;
			ObjG = child.GetComponent<ObjGroup>();
			if(ObjG != null && !obj_group.Contains(ObjG)){
				obj_group.Add(ObjG);
			}
			foreach (Transform grandchild in child.Cast<Transform>().OrderBy( t=> t.name )) {
				ObjG = grandchild.GetComponent<ObjGroup>();
				if(ObjG != null && !obj_group.Contains(ObjG)){
					obj_group.Add(ObjG);
				}
			}
		}
	}

	public GimmicEventBase GetGimmicEvent(string name)
	{
		for (int i = 0; i < obj_group.Count; i++) {
			for (int j = 0; j < obj_group[i].eventlist.Count; j++) {
				if(obj_group[i].eventlist[j].name == name){
					return obj_group[i].eventlist[j];
				}
			}
		}
		return null;
	}

	public GimmicEventBase _GetGimmicEvent(string name)
	{
		return _eventlist[name];
	}
}
