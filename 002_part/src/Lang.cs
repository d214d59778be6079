/*
 * Awake loads the English and German string tables: Load reads one XML file from Resources and
 * turns each of its five sections into a Hashtable from key to text, and Awake hands those tables
 * to the public fields in the order of sections.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

// localized string lists, read from Resources/Lang/en.xml and de.xml
// file format: <lang><main><s key="...">text</s>...</main><category/><gallery/><image/><message/></lang>
public class Lang : MonoBehaviour
{
	public Hashtable languageMainEN;
	public Hashtable languageMainDE;
	public Hashtable languageCategoryEN;
	public Hashtable languageCategoryDE;
	public Hashtable languageGalleryEN;
	public Hashtable languageGalleryDE;
	public Hashtable languageImageEN;
	public Hashtable languageImageDE;
	public Hashtable languageMessageEN;
	public Hashtable languageMessageDE;

	// section element names, in the order Load returns them
	private static readonly string[] sections = { "main", "category", "gallery", "image", "message" };

	void Awake()
	{
		Hashtable[] en = Load("Lang/en");
		languageMainEN = en[0];
		languageCategoryEN = en[1];
		languageGalleryEN = en[2];
		languageImageEN = en[3];
		languageMessageEN = en[4];

		Hashtable[] de = Load("Lang/de");
		languageMainDE = de[0];
		languageCategoryDE = de[1];
		languageGalleryDE = de[2];
		languageImageDE = de[3];
		languageMessageDE = de[4];
	}

	// read one language file
	private static Hashtable[] Load(string path)
	{
		Hashtable[] lists = new Hashtable[sections.Length];
		// Resources.Load gives null for a file it cannot find, so asset.text then throws.
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		for (int i = 0; i < sections.Length; i++)
		{
			lists[i] = new Hashtable();
			// Only s elements directly under a section element of the root are read, so a missing
			// section leaves its table empty, and a repeated key keeps the later text.
			foreach (XmlElement s in doc.DocumentElement.SelectNodes(sections[i] + "/s"))
				lists[i][s.GetAttribute("key")] = s.InnerText;
		}
		return lists;
	}
}
