using UnityEngine;
using System.Xml;
using System;
using System.IO;

public class rankXml : MonoBehaviour {
	int number;
	XmlDocument xmlFile = new XmlDocument();
	string fileName = "Assets\\Resources\\datas\\test.xml";
	/// <summary>
	/// Captured once when the component is created, so every entry this instance writes carries the
	/// same OLE Automation date.
	/// </summary>
	double OLEdate = System.DateTime.Now.ToOADate ();
	
	// Use this for initialization
	void Start () {
		// With no resolver, the document does not fetch external resources such as DTDs.
		xmlFile.XmlResolver = null;
		rankAdd();
		xmlLoad();
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Reads every datas/test/SuppoterSet node. A missing child element throws, and non-numeric
	/// Shot, Tic, HP or id throws FormatException.
	/// </summary>
	void xmlLoad(){
		xmlFile.Load(fileName);
		XmlNodeList nodeList = xmlFile.SelectNodes("datas/test/SuppoterSet");
		//中括號裡面是節點的數量
		rankData []_rankdata = new rankData[nodeList.Count];

		// number is a field that starts at 0 and is not reset here.
		foreach(XmlNode node in nodeList){	
			//中括號裡面個人的位置
			_rankdata[number] = new rankData();
			_rankdata[number].name = node["Name"].InnerText;
			_rankdata[number].shot = int.Parse(node["Shot"].InnerText);
			_rankdata[number].tic = int.Parse(node["Tic"].InnerText);				
			_rankdata[number].force = node["Force"].InnerText;
			_rankdata[number].property = node["Property"].InnerText;
			_rankdata[number].hp = int.Parse(node["HP"].InnerText);				
			_rankdata[number].function = node["Function"].InnerText;
			_rankdata[number].id = int.Parse(node["id"].InnerText);
			number ++;
		}
		for(int i =0; i < nodeList.Count; i ++){
			Debug.Log(_rankdata[i].name.ToString());
			Debug.Log(_rankdata[i].shot.ToString());
			Debug.Log(_rankdata[i].tic.ToString());
			Debug.Log(_rankdata[i].force);
			Debug.Log(_rankdata[i].property);
			Debug.Log(_rankdata[i].hp.ToString());
			Debug.Log(_rankdata[i].function);
			Debug.Log(_rankdata[i].id);
			Debug.Log("----------------------");
		}
	}
	
	/// <summary>
	/// Appends one sample entry under /rank, or under the root of a file without one. A missing
	/// file gets a new document with a declaration and a rank root. Unparsable XML is logged and the file is left as it was.
	/// </summary>
	void rankAdd(){
		try
		{
			xmlFile.Load(fileName);
		}
		catch(FileNotFoundException)
		{
			xmlFile.AppendChild(xmlFile.CreateXmlDeclaration("1.0", "utf-8", "yes"));
			XmlNode root = xmlFile.CreateNode(XmlNodeType.Element,"rank","");
			//			新增根节点->root
			xmlFile.AppendChild(root);
			CreateChildNode(root);
			xmlFile.Save(fileName);
			return;
		}
		catch(XmlException ex)
		{
			Debug.Log(ex.Message);
			FileInfo file = null;
			StreamWriter sw = null;
			// The name carries the day, so errors from one day go to the same file. The rank
			// folder must already exist.
			file = new FileInfo(@".\rank\"+"RankError_"+DateTime.Now.ToString("yyyy-MM-dd")+".txt");
			sw = file.AppendText();
			sw.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
			sw.WriteLine(ex.Message);
			sw.WriteLine();
			sw.Close();
			return;
		}
		
		// A file with another root, such as the datas file xmlLoad reads, gets the entry under that root.
		XmlNode nodeAdd= xmlFile.SelectSingleNode ("/rank") ?? xmlFile.DocumentElement;
		CreateChildNode(nodeAdd);
		xmlFile.Save(fileName);
	}
	
	private void CreateChildNode(XmlNode rootNode){
		
		// Entry layout is date, score, step, recordTime and level. All values except date are
		// fixed samples.
		XmlNode suppoterNode = xmlFile.CreateNode(XmlNodeType.Element, "suppoter","");
		rootNode.AppendChild (suppoterNode);
		
		XmlElement newDate = xmlFile.CreateElement ("date");
		newDate.InnerText = OLEdate.ToString ();
		suppoterNode.AppendChild (newDate);
		
		XmlElement newScore = xmlFile.CreateElement ("score");
		newScore.InnerText = "888";
		suppoterNode.AppendChild (newScore);
		
		XmlElement newStep = xmlFile.CreateElement ("step");
		newStep.InnerText = "100";
		suppoterNode.AppendChild (newStep);
		
		
		XmlElement newTime = xmlFile.CreateElement ("recordTime");
		newTime.InnerText = "2:30";
		suppoterNode.AppendChild (newTime);
		
		XmlElement newLvl = xmlFile.CreateElement ("level");
		newLvl.InnerText = "1";
		suppoterNode.AppendChild (newLvl);
	}
}
