using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class DataManager : MonoBehaviour 
{
	public TextAsset jsonData;

	// 싱글톤
	private static DataManager _instance = null;
	/// <summary>
	/// Lazily creates the instance with new. A MonoBehaviour made this way is not attached to a
	/// GameObject and has no jsonData assigned.
	/// </summary>
	public static DataManager instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new DataManager();
			}
			
			return _instance;
		}
	}

	// 데이터 저장 CardData
	public class CardData
	{
		public string name;	// 이름 
		public int shot;	// 행동력 n은 (숫자)
		public int tic;		// 회피력 n은 (숫자)
		public string force;	// 작용힘 초 | 중 | 고 | 강 | 약 | 불 | 빙 | 암 | 뇌 | 수 | 화 | 목 | 풍 | 토 | 금 | 빛 | 어 
		public int hp;		// 카드 내구도
		public string function;	// 카드 기능 (전투 카드는 없다.)
		public string stance;	// 행동 방식 원거리 | 전투 | 전체 | 지원 | 회복 | 빈티지 | 빈티지 전설 인 - 원거리, 전투, 전체, 지원, 회복, 빈티지, 빈티지 전설
		public int id;
	}
	
	public List<CardData> Card = new List<CardData>();

	void OnGUI()
	{
		if(GUILayout.Button("Load"))
		{
			JsonData jsonObj = JsonMapper.ToObject(jsonData.text);
			
			// Every press of Load appends all cards again, so pressing twice duplicates the list.
			// Each entry must have every key; int.Parse throws if a value is not a number.
			for(int i = 0; i < jsonObj["Cards"].Count; ++i)
			{
				Card.Add(new CardData()
				         {
					name = jsonObj["Cards"][i]["Name"].ToString(),
					shot = int.Parse(jsonObj["Cards"][i]["Shot"].ToString()),
					tic = int.Parse(jsonObj["Cards"][i]["Tic"].ToString()),
					force = jsonObj["Cards"][i]["Force"].ToString(),
					hp = int.Parse(jsonObj["Cards"][i]["HP"].ToString()),
					function = jsonObj["Cards"][i]["Function"].ToString(),
					stance = jsonObj["Cards"][i]["Stance"].ToString(),
					id = int.Parse(jsonObj["Cards"][i]["id"].ToString())
				});
			}
		}
	}
	
}
