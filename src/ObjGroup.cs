/*
 * Collects the GimmicEventBase components of its children and grandchildren, each level ordered by
 * name, into the list exposed as eventlist; a child's own component comes before its children's,
 * and each component is added once.
 */
using UnityEngine;
using System.Linq;

public class ObjGroup : MonoBehaviour {

	private System.Collections.Generic.List<GimmicEventBase> gimmic_group = new System.Collections.Generic.List<GimmicEventBase>();
	public System.Collections.Generic.List<GimmicEventBase> eventlist{
		get{return gimmic_group;}
	}

	void Awake () {
		foreach (Transform child in transform.Cast<Transform>().OrderBy( t=> t.name )) {
			GimmicEventBase gimmic;
			gimmic = child.GetComponent<GimmicEventBase>();
			if(gimmic != null && !gimmic_group.Contains(gimmic)){
				gimmic_group.Add(gimmic);
			}
			foreach (Transform grandchild in child.Cast<Transform>().OrderBy( t=> t.name )) {
				gimmic = grandchild.GetComponent<GimmicEventBase>();
				if(gimmic != null && !gimmic_group.Contains(gimmic)){
					gimmic_group.Add(gimmic);
				}
			}
		}
	}
}
