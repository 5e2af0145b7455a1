/*
 * Keeps string tables in one static dictionary keyed by table name and looks up localized strings
 * in them. Tables come from TextAssets under a Resources folder or from the child nodes of a
 * "Localization" XML document. Both Init overloads add to the same dictionary, so Clear must run
 * before tables with the same names are loaded again. GetString does not throw: a missing table or
 * key returns a readable error string. Setting currentLanguage also selects the text parser, the
 * Asian one for Japanese and Chinese and the Latin one otherwise.
 */
using System;
using UnityEngine;				// для TextAsset, ниче более не должно быть тута юнити-разборов
using System.Collections.Generic;
using System.Xml;


public static class Localization
{
	// перечисление языков
	public enum Language
	{
		/// <summary>
		/// The values are explicit and skip 90, so they cannot be used as consecutive indices.
		/// </summary>
		EN	= 0,
		FR	= 10,
		IT	= 20,
		DE	= 30,
		ES	= 40,
		RU	= 50,
		JA	= 60,
        KO  = 70,
        ZH  = 80,
        PT  = 100,
        BR  = 110,
        NL  = 120
    };

	
	// мэпа table : локализация
	private static Dictionary<string, StringTable>	m_tables = new Dictionary<string, StringTable>();
	
	// загружает локализацию из директории, затем загружает все таблицы
	public static void Init(string localizationDirectory)
	{
		s_localizationRootDir = localizationDirectory;
		try
		{
			// грузим из локализованной директории
			UnityEngine.Object[] textAssets = Resources.LoadAll(localizationDirectory, typeof(TextAsset));
			
			if (textAssets != null && textAssets.Length > 0)
			{
				foreach (TextAsset doc in textAssets)
				{
                    // A text asset named "guide", in any letter case, is skipped.
                    if (doc.name.ToLower() == "guide")
                        continue;

                    // Each file is parsed inside its own try, so a bad file or a duplicate table
                    // name is logged and the remaining files still load.
                    try
                    {
                        StringTable tab = new StringTable();
                        tab.Load(doc);
                        m_tables.Add(doc.name, tab);
                    }
                    catch (System.Exception e)
                    {
                        LOG.LogError("error parsing localization file " + doc.name); 
                        LOG.LogError(e.ToString());
                    }
				}
			}
			else
			{
				DebugUtils.Log("Cannot init localization tables at path " + localizationDirectory);
			}
		}		
		catch (System.Exception e)
		{
			DebugUtils.LogError(e.ToString());
		}
	}

    public static void Clear()
    {
        m_tables.Clear();
    }

    private static XmlDocument m_extLocKit = null;
    public static void Init(XmlDocument doc)
    {
        m_extLocKit = doc;
        XmlNode root = m_extLocKit.SelectSingleNode("Localization");
        XmlNodeList nodes = root.ChildNodes;
        foreach (XmlNode node in nodes)
        {
            string name = node.Name;
            // Nodes whose name contains ".srt", and the strategy_guide node, are skipped and never
            // become tables.
            if (name.Contains(".srt") || name == "strategy_guide")
            {
                continue;
            }
            // A leading "table_" prefix is removed, so "table_common" is stored as "common", the
            // table the one-argument GetString uses.
            if (name.IndexOf("table_") == 0)
                name = name.Substring(6);
            StringTable tab = new StringTable();
            tab.Load(node);
            // Unlike the resource overload, this Add has no try, so a duplicate table name throws
            // out of Init.
            m_tables.Add(name, tab);
        }
    }

    public static XmlDocument extLocKit
    {
        get { return m_extLocKit; }
    }

    //вернет значение по ключу из таблицы common
    public static string GetString(string key)
    {
        return GetString(key, "common");
    }
	
	//вернет значение по ключу из указанной таблицы
	public static string GetString(string key, string table)
	{
		if ( !m_tables.ContainsKey(table) )
		{
			string err = "Localization do not containt " + table + " table.";
			DebugUtils.Log(err);
			return err;
		}
		

		// find starts empty, so the first check always runs the lookup. An empty result counts as
		// a missing key and, like any exception from the table, ends in the "$No str" message.
		string find = String.Empty;
		try
		{			
			// ищем строку в таблице строк
			if ( find == String.Empty )
				find = m_tables[ table ].GetString(key);
			
			if ( find == String.Empty )
				throw new Exception("Key not found.");
			
			return find;
		}
		catch (System.Exception)
		{
            string err = "$No str " + key + " in #" + table + ".";
			DebugUtils.Log(err);
			
			return err;		
		}
	}

	public static Dictionary<string, string>.KeyCollection TableKeys( string table )
	{
		if ( !m_tables.ContainsKey(table) )
		{
			DebugUtils.Log("Localization do not containt " + table + " table.");
			// An unknown table gives null, so callers must check before iterating.
			return null;
		}
		return m_tables[table].keys;
	}

	// вернет идентификатор текущей локализации
	
	public static string rootDirectory
	{
		get	{ return s_localizationRootDir; }
	}

	// текущая локализация
	private static string s_localizationRootDir = string.Empty;
	
	// текущий язык
	private static Language s_curLanguage = Language.EN;

	public static Language currentLanguage
	{
		get	{ return s_curLanguage; }
		set	
        { 
            s_curLanguage = value;
            // JA and ZH share the Asian parser; KO and every other language use the Latin one.
            switch (s_curLanguage)
            {
                case Language.JA: 
                case Language.ZH:
                    TextMeshExtensions.LANG_PARSER = TextMeshExtensions.DoParseAsian;
                    break;
                default:
                    TextMeshExtensions.LANG_PARSER = TextMeshExtensions.DoParseLatin;
                    break;
            }
        }
	}
}
