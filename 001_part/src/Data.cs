using UnityEngine;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;

/// <summary>
/// Serializable lets Unity store this component's fields with the scene.
/// </summary>
[Serializable]
public class Data : MonoBehaviour
{
	// categories: key -> {"name": category language key, "galleries": gallery key -> {"img": thumbnail, "text": gallery language key}}
	// Home sorts the keys, so the number prefix gives the order.
	public Hashtable cat = new Hashtable {
		{ "1_prosthetics", new Hashtable {
			{ "name", "catProsthetics" },
			{ "galleries", new Hashtable {
				{ "crowns", new Hashtable { { "img", "crowns" }, { "text", "galCrowns" } } },
				{ "dentures", new Hashtable { { "img", "dentures" }, { "text", "galDentures" } } }
			} }
		} },
		{ "2_implants", new Hashtable {
			{ "name", "catImplants" },
			{ "galleries", new Hashtable {
				{ "implants", new Hashtable { { "img", "implants" }, { "text", "galImplants" } } }
			} }
		} }
	};

	// images: key -> {"parent": gallery key, "img": file under Gallery/, "text": image language key, "param3d": findings for the 3D view, if any}
	public Hashtable img = new Hashtable {
		{ "crowns_1", new Hashtable { { "parent", "crowns" }, { "img", "crowns_1" }, { "text", "imgCrown" }, { "param3d", "11:Krone;21:Krone" } } },
		{ "crowns_2", new Hashtable { { "parent", "crowns" }, { "img", "crowns_2" }, { "text", "imgBridge" }, { "param3d", "14:Bruecke;15:Brueckenglied;16:Bruecke" } } },
		{ "dentures_1", new Hashtable { { "parent", "dentures" }, { "img", "dentures_1" }, { "text", "imgPartialDenture" } } },
		{ "dentures_2", new Hashtable { { "parent", "dentures" }, { "img", "dentures_2" }, { "text", "imgFullDenture" }, { "param3d", "11-18:Prothese;21-28:Prothese" } } },
		{ "implants_1", new Hashtable { { "parent", "implants" }, { "img", "implants_1" }, { "text", "imgSingleImplant" } } },
		{ "implants_2", new Hashtable { { "parent", "implants" }, { "img", "implants_2" }, { "text", "imgImplantBridge" } } }
	};

    /// <summary>
    /// Main is empty, so attaching this component adds no behaviour.
    /// </summary>
    public virtual void Main()
    {
    }
}
