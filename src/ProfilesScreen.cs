using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The profiles screen (level "profiles"): one button per profile (named "profile_&lt;name&gt;")
/// selects it, m_selectedName shows the selection; m_choose makes it current (posts
/// "ProfileChoosed") and closes, m_delete deletes it (posts "LastProfileDelete" when none is
/// left), m_new asks a name (newProfile) and adds that profile, m_close closes. Closing needs a
/// current profile, so after the last one is deleted a new one must be made.
/// </summary>
public class ProfilesScreen : Screen
{
	[SerializeField]
	TextMesh m_selectedName;

	[SerializeField]
	Button m_choose;

	[SerializeField]
	Button m_delete;

	[SerializeField]
	Button m_new;

	[SerializeField]
	Button m_close;

	public override void Start()
	{
		// In front of the screens below it (the screen on top until base.Start pushes this one).
		Screen below = App.screenStack.Top();
		z = below != null ? Mathf.Min(-7000f, below.z - 100f) : -7000f;
		base.Start();

		m_choose.onMouseClick += OnChoose;
		m_delete.onMouseClick += OnDelete;
		m_new.onMouseClick += OnNew;
		m_close.onMouseClick += button => Close();

		Select(Profiles.current);
		BuildList();
	}

	/// <summary>
	/// One button per profile, in a column from the top left.
	/// </summary>
	void BuildList()
	{
		foreach (Button row in m_rows)
		{
			Object.Destroy(row.gameObject);
		}
		m_rows.Clear();

		for (int i = 0; i < Profiles.all.Count; i++)
		{
			UserProfile profile = Profiles.all[i];
			Button row = Button.Create("profile_" + profile.name, Shader.Find("evnodor/Sprites/Normal"),
				WebPTexturesCache.GetTextureEx("gui/profiles/row"), new Vector2(500, 60));
			row.AttachTo(gameObject);
			row.transform.position = new Vector3(App.ScreenWidth / 2 - 250, App.ScreenHeight - 200 - i * 80, z - 10);
			row.onMouseClick += button => Select(profile);
			m_rows.Add(row);
		}
	}

	void Select(UserProfile profile)
	{
		m_selected = profile;
		m_selectedName.text = profile != null ? profile.name : string.Empty;
	}

	void OnChoose(MouseResponder button)
	{
		if (m_selected == null)
		{
			return;
		}

		Profiles.current = m_selected;
		Profiles.ApplyCurrent();
		Profiles.Save();
		NotificationCenter.Post("ProfileChoosed", this, m_selected);
		Close();
	}

	void OnDelete(MouseResponder button)
	{
		if (m_selected == null)
		{
			return;
		}

		Profiles.Remove(m_selected);
		if (Profiles.all.Count == 0)
		{
			NotificationCenter.Post("LastProfileDelete", this);
		}
		Select(Profiles.current);
		BuildList();
	}

	void OnNew(MouseResponder button)
	{
		RequestDialog<string>.DoShow("newProfile", dialog =>
		{
			if (dialog.result != string.Empty)
			{
				Select(Profiles.AddProfile(dialog.result, true));
				Profiles.Save();
				BuildList();
			}
		});
	}

	void Close()
	{
		if (Profiles.current == null || m_screenStack == null)
		{
			return;
		}
		m_screenStack.Pop(this);
	}

	UserProfile m_selected = null;
	List<Button> m_rows = new List<Button>();
}
