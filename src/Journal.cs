/*
 * Tracks story journal pages: a fixed, ordered list of known page ids, the subset the player has
 * found, and the current page id. FindChapter adds every registered page whose id contains the
 * chapter name. It also raises a chapter counter in GameState that unlocks achievement parts, and
 * posts a "JournalAddPage" notification. Save and Load write and read the found pages and current
 * page as attributes of one XML "Journal" element, with the pages joined by commas.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class Journal
{
    List<string> m_registeredPages;
    List<string> m_findedPages;

    public Journal()
    {
        // Registration order matters: FindChapter appends matches in this order, so found pages
        // stay grouped by chapter until SortPages reorders them.
        List<string> pages = new List<string>();
        pages.Add("chapter_01_1");
        pages.Add("chapter_01_2");
        pages.Add("chapter_01_3");
        pages.Add("chapter_01_4");
        pages.Add("chapter_01_5");
        pages.Add("chapter_02_1");
        pages.Add("chapter_02_2");
        pages.Add("chapter_02_3");
        pages.Add("chapter_03_1");
        pages.Add("chapter_03_2");
        pages.Add("chapter_04_1");
        pages.Add("chapter_04_2");
        pages.Add("chapter_04_3");
        pages.Add("chapter_05_1");
        pages.Add("chapter_05_2");
        pages.Add("chapter_06_1");
        pages.Add("chapter_07_1");
        pages.Add("chapter_08_1");
        pages.Add("chapter_09_1");
        pages.Add("chapter_09_2");
        pages.Add("chapter_10_1");
        pages.Add("chapter_10_2");
        pages.Add("chapter_11_1");
        pages.Add("chapter_11_2");
        pages.Add("chapter_11_3");
        pages.Add("chapter_12_1");
        pages.Add("chapter_12_2");
        pages.Add("chapter_12_3");
        pages.Add("chapter_12_4");

        m_registeredPages = pages;
        m_findedPages = new List<string>();
        m_currentPage = string.Empty;
    }

    public List<string> registeredPages
    {
        get { return m_registeredPages; }
    }

    public List<string> findedPages
    {
        get { return m_findedPages; }
    }

    public void FindChapter(string chapterName)
    {
        // If any found page already contains the chapter name, the call returns early, so the
        // counter and notification fire once per chapter. Matching is by substring: "chapter_01"
        // matches all five chapter_01_* pages.
        foreach (string s in m_findedPages) if (s.Contains(chapterName)) return;

        foreach (string s in m_registeredPages)
        {
            if (s.Contains(chapterName))
            {
                m_findedPages.Add(s);
            }
        }

        // test chapter count
        if (!GameState.Has("dary_chapter_count")) GameState.Set("dary_chapter_count", 1F);
        else
        {
            // Stored as a float, so it is cast back to int. The -1 default is never used because
            // Has was checked. The first find sets 1 and each later one adds 1; reaching 8 or 12
            // unlocks achievement parts 7 and 9.
            int val = (int)((float)GameState.Get("dary_chapter_count", -1));
            val += 1;
            GameState.Set("dary_chapter_count", (float)val);
            if (val == 8) AchievementsScreen.FindNewAchievementPart(7, 0F);
            if (val == 12) AchievementsScreen.FindNewAchievementPart(9, 0F);
        }

        Debug.Log(GameState.Get("dary_chapter_count", -1));

        // The current page becomes the chapter's "_1" page, e.g. "chapter_02" becomes
        // "chapter_02_1".
        m_currentPage = chapterName + "_1";

        NotificationCenter.Post("JournalAddPage", this, null);
    }

    public void SortPages()
    {
        m_findedPages.Sort();
    }

    private string m_currentPage;
    public string currentPage
    {
        get { return m_currentPage; }
        set { m_currentPage = value; }
    }

    #region Serialization

    public void Save(XmlWriter writer)
    {
        // With no found pages no Journal element is written at all, and Load on such data just
        // clears.
        if (m_findedPages.Count < 1) return;

        writer.WriteStartElement("Journal");

        writer.WriteAttributeString("CurrentStoryPage", m_currentPage);

        string pages = string.Empty;
        foreach (string p in m_findedPages)
        {
            pages += p + ",";
        }
        if (pages.Length > 0)
        {
            // Drops the trailing comma, so "a,b," becomes "a,b".
            pages = pages.Substring(0, pages.Length - 1);
            writer.WriteAttributeString("StoryPages", pages);
        }

        writer.WriteEndElement();
    }

    public void Clear()
    {
        m_findedPages.Clear();
        m_currentPage = string.Empty;
    }

    public void Load(XmlNode node)
    {
        // load
        XmlNode journalNode = node.SelectSingleNode("Journal");

        // Clear runs before the null check, so data without a Journal element leaves the journal
        // empty.
        Clear();

        if (journalNode != null)
        {
            m_currentPage = XMLTools.GetAttributeString(journalNode, "CurrentStoryPage");
            string pagesStr = XMLTools.GetAttributeString(journalNode, "StoryPages");
            if (pagesStr != string.Empty)
            {
                string[] pages = pagesStr.Split(',');
                foreach (string p in pages)
                {
                    // Duplicate ids in the saved list are added only once.
                    if (!m_findedPages.Contains(p))
                        m_findedPages.Add(p);
                }
            }
        }
    }

    #endregion
}
