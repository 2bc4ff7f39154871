/*
 * Sets Localization.language from the build's language list. It reads the project and build
 * configs, copies their language arrays into lists, and removes build languages that the project
 * does not list. With one language left, that language is used; with several, the system language
 * wins when the build contains it. Otherwise EN is used, or the first build language.
 */
using UnityEngine;
using System.Collections.Generic;

using DraviRa;

public class Parser :MonoBehaviour 
{
	[HideInInspector]
	public List<string> build_languages;
	
	private List<string> avaliable_languages;
	
	/// <summary>
	/// Parallel to sys_languages by index; GB and AU also map to English, so on an English system
	/// the loop takes whichever of EN, GB or AU comes first in this array and is present in the
	/// build.
	/// </summary>
	private string[] languages = { 
		"EN",
		"CN",
		"DE",
		"ES",
		"FR",
		"IT",
		"JP",
		"KR",
		"PL",
		"PT",
		"RU",
		"GB",
		"AU",
		"TR",
		"IN",
		"DK"
	};
	
	private SystemLanguage[] sys_languages = {
		SystemLanguage.English,
		SystemLanguage.Chinese,
		SystemLanguage.German,
		SystemLanguage.Spanish,
		SystemLanguage.French,
		SystemLanguage.Italian,
		SystemLanguage.Japanese,
		SystemLanguage.Korean,
		SystemLanguage.Polish,
		SystemLanguage.Portuguese,
		SystemLanguage.Russian,
		SystemLanguage.English,
		SystemLanguage.English,
		SystemLanguage.Turkish,
		SystemLanguage.Indonesian,
		SystemLanguage.Danish
	};
	
	[HideInInspector]
	public string payment;
	
	void Start () 
	{	
		AMProjectInfo project = AMParseJsonConfig.GetAMProjectInfo();
		AMBuildParams build = AMParseJsonConfig.GetAMBuildParams();
		
		
		// If either config is missing, the lists stay unset and the localization language is left
		// unchanged.
		if (project!=null & build!=null)
		{
			
			build_languages = new List<string>();
			
			for (int i=0; i<build.language.Length; i++)
				build_languages.Add (build.language[i]);
			
			avaliable_languages = new List<string>();
			
			for (int j=0; j<project.availableLanguages.Length; j++)
				avaliable_languages.Add (project.availableLanguages[j]);
			
			if (build_languages.Count > 0)
			{
				SetLanguages();
			}
		}
		else
		{
			Debug.LogWarning("MAD TEMPLATE WARNING: Parser could not found config files or AMConfigParser script. Localization isn't set!");
		}
	}

	private void SetLanguages()
	{
		// Removals are gathered first and applied after the loop, because removing by index inside
		// the loop would skip the entry that follows each removed one.
		List<string> remove = new List<string>();
		
		for (int i=0; i<build_languages.Count; i++)
		{
			if (! avaliable_languages.Contains(build_languages[i]))
			{
				Debug.LogError("MAD TEMPLATE WARNING: Language "+build_languages[i]+" is not avaliable for this project");
				remove.Add(build_languages[i]);
			}
		}
		
		foreach (string s in remove)
			build_languages.Remove(s);
		
		if (build_languages.Count==0)
		{
			Debug.LogWarning("MAD TEMPLATE WARNING: No avaliable languages found!");
			return;
		}
		
		// With several build languages, the system language is chosen when it is in the build; the
		// fallback is EN when the build has it, else the first build language.
		if (build_languages.Count>1)
		{
			Localization.language = build_languages.Contains("EN") ? "EN" : build_languages[0];
			
			for (int i=0; i<languages.Length;i++)
			{
				if (Application.systemLanguage == sys_languages[i] && build_languages.Contains(languages[i]))
				{
					Localization.language = languages[i];
					break;
				}
			}
		}
		else
		{
			// The project lists it as available, so it is used even when languages does not hold it.
			Localization.language = build_languages[0];
		}
	}
	
	/// <summary>
	/// Returns the position of a code in languages, or -1; the comparison is case-sensitive.
	/// </summary>
	private int GetLangIndex(string lang)
	{
		for (int i=0; i<languages.Length; i++)
		{
			if (lang == languages[i])
				return i;
		}
		
		return -1;
	}
}
