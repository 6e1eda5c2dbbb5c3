/*
 * Publishes itself as a static instance in Awake. Start writes card description text into
 * PlayerPrefs, keyed by card sprite name, and saves once at the end. The first group of values is
 * Base64 text built from UTF-8 bytes. The later keys are set to string.Empty on every Start,
 * overwriting any earlier value.
 */
using UnityEngine;
using System;
using System.Text;

public class SuppoterCardManager : MonoBehaviour {
	
	// 전역 변수로 선언
	private static SuppoterCardManager _instance = null;   
	/// <summary>
	/// Returns the SuppoterManager... rather, the SuppoterCardManager whose Awake ran last, and
	/// null before any Awake has run.
	/// </summary>
	public static SuppoterCardManager instance
	{                                 
		get { return _instance; }
	}
	
	void Awake()
	{
		_instance = this;
	}
	
	// Use this for initialization
	void Start () {
		
		// Base64 keeps the stored value in ASCII; a reader must Base64-decode and then
		// UTF-8-decode it to get the text back. The trailing space is part of this value.
		PlayerPrefs.SetString("Card_000", Convert.ToBase64String(Encoding.UTF8.GetBytes("투사체 ")));
		PlayerPrefs.SetString("Card_001", Convert.ToBase64String(Encoding.UTF8.GetBytes("빡 스임마!")));
		PlayerPrefs.SetString("Card_002", Convert.ToBase64String(Encoding.UTF8.GetBytes("토끼 아니고 요정입니다. 무슨 설명이 더 필요할까요?")));
		PlayerPrefs.SetString("Card_003", Convert.ToBase64String(Encoding.UTF8.GetBytes("내 집은 내가 지킨다!")));
		PlayerPrefs.SetString("Card_004", Convert.ToBase64String(Encoding.UTF8.GetBytes("빛이 가장빠르다면 왜 한번도 닌자를.. 이게 아닌데!?")));
		PlayerPrefs.SetString("Card_005", Convert.ToBase64String(Encoding.UTF8.GetBytes("그리고 40살이 넘어가면 드디어..")));
		PlayerPrefs.SetString("Card_006", Convert.ToBase64String(Encoding.UTF8.GetBytes("랜덤 위치에 직선상으로 이동하는 해골소환 (2회 공격방어)")));
		PlayerPrefs.SetString("Card_007", Convert.ToBase64String(Encoding.UTF8.GetBytes("게임에선 원래 아랍터번에 주머니차고있으면 상인입니다.")));
		PlayerPrefs.SetString("Card_008", Convert.ToBase64String(Encoding.UTF8.GetBytes("큼")));
		PlayerPrefs.SetString("Card_009", Convert.ToBase64String(Encoding.UTF8.GetBytes("강한 넉백")));
		PlayerPrefs.SetString("Card_010", Convert.ToBase64String(Encoding.UTF8.GetBytes("사망시 필드의 모든적제거")));
		PlayerPrefs.SetString("Card_011", Convert.ToBase64String(Encoding.UTF8.GetBytes("공격시 방어력회복")));
		PlayerPrefs.SetString("Card_012", Convert.ToBase64String(Encoding.UTF8.GetBytes("즉사즉사즉사즉사즉사즉사즉사즉사즉사")));
		// From here on, values are stored directly as string.Empty, without going through the
		// Base64 step.
		PlayerPrefs.SetString("Card_013", string.Empty);
		PlayerPrefs.SetString("Card_014", string.Empty);
		PlayerPrefs.SetString("Card_015", string.Empty);
		PlayerPrefs.SetString("Card_016", string.Empty);
		PlayerPrefs.SetString("Card_017", string.Empty);
		PlayerPrefs.SetString("Card_018", string.Empty);
		PlayerPrefs.SetString("Card_019", string.Empty);
		PlayerPrefs.SetString("Card_020", string.Empty);
		PlayerPrefs.SetString("Card_021", string.Empty);
		PlayerPrefs.SetString("Card_022", string.Empty);
		PlayerPrefs.SetString("Card_023", string.Empty);
		PlayerPrefs.SetString("Card_024", string.Empty);
		PlayerPrefs.SetString("Card_025", string.Empty);
		PlayerPrefs.SetString("Card_026", string.Empty);
		PlayerPrefs.SetString("Card_027", string.Empty);
		PlayerPrefs.SetString("Card_028", string.Empty);
		PlayerPrefs.SetString("Card_030", string.Empty);
		PlayerPrefs.SetString("Card_031", string.Empty);
		PlayerPrefs.SetString("Card_032", string.Empty);

		// A single Save after all the writes flushes them to disk together.
		PlayerPrefs.Save();
	}
	
}
