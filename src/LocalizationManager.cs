using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by id from Data/Localization, one "Id=Text" a line, read on first use; an unknown id gives
/// the id back.
/// </summary>
public class LocalizationManager : SingletonMB<LocalizationManager>
{
	private const string c_Path = "Data/Localization";

	private Dictionary<string, string> m_Texts;

	public string GetText(string _Id)
	{
		if(m_Texts == null)
		{
			m_Texts = new Dictionary<string, string>();
			foreach(string tLine in Resources.Load<TextAsset>(c_Path).text.Split('\n'))
			{
				int tIndex = tLine.IndexOf('=');
				if(tIndex > 0)
				{
					m_Texts[tLine.Substring(0, tIndex)] = tLine.Substring(tIndex + 1).TrimEnd('\r');
				}
			}
		}

		string tText;
		return m_Texts.TryGetValue(_Id, out tText) ? tText : _Id;
	}
}
