/*
 * Runs an eight-queens board puzzle. Awake copies eight serialized rows of cells into an 8x8
 * matrix, parks each piece on its tray cell and restores saved positions. The pieces become
 * draggable only after the 06_chess tool is applied. Each board cell's occupires counts attacks
 * from placed pieces, and cell.Update shows its light and clears isEmpty while that count is above
 * zero. A drop succeeds only on an empty board or tray cell. The puzzle is won once no piece is
 * left in the tray.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> Scene of mg with chess in chapter 6 </summary>
public class scene_06_mg_chess : MinigameScene 
{
	private const	int 				M_DISTANS				=			40;

	[SerializeField]
	private ActiveZone[]				m_cells_0				= 		  null;
	[SerializeField]
	private ActiveZone[]				m_cells_1				= 		  null;
	[SerializeField]
	private ActiveZone[]				m_cells_2				= 		  null;
	[SerializeField]
	private ActiveZone[]				m_cells_3				= 		  null;
	[SerializeField]
	private ActiveZone[]				m_cells_4				= 		  null;
	[SerializeField]
	private ActiveZone[]				m_cells_5				= 		  null;
	[SerializeField]
	private ActiveZone[]				m_cells_6				= 		  null;
	[SerializeField]
	private ActiveZone[]				m_cells_7				= 		  null;

	/// <summary>
	/// Piece i starts in m_initCells[i], so this array must be at least as long as m_chess.
	/// </summary>
	[SerializeField]
	private ActiveZone[]				m_initCells				= 		  null;

	[SerializeField]
	private Sprite[]					m_chess					= 		  null;
	[SerializeField]
	private Sprite						m_light					= 		  null;

	[SerializeField]
	private ActiveZone					m_zoneApplyChess		= 		  null;
	[SerializeField]
	private ActiveZone					m_zoneBlocker			=		  null;


	/// <summary>
	/// Filled by SetWinPos after any serialized entries; OnSkip sends piece i to m_win_pos[i].
	/// </summary>
	[SerializeField]
	private List<ActiveZone>			m_win_pos				=		  null;

	private ActiveZone[,]				m_cells_matrix			= 		  new ActiveZone[8, 8];

	/// <summary> Awake. </summary>
	public override void Awake()
	{
		base.Awake();
		// Must run first, because SetWinPos, the light loop and SetstartPosFromItem all read
		// m_cells_matrix.
		CreateMatrex();
		SetWinPos();

		m_returnLocationID = "06_zoom_chess_board";

		foreach (var item in m_chess)
		{
			item.cursor = Cursor.Type.HandAnimated;
		}

		foreach (ActiveZone item in m_cells_matrix)
		{
			// Each board cell gets its own hidden clone of the light, placed over the cell at z
			// -50. cell.Update shows it while occupires is above zero, marking attacked squares.
			item.GetComponent<cell>().selfSprite = m_light.Clone();
			item.GetComponent<cell>().selfSprite.Hide();
			item.GetComponent<cell>().selfSprite.pos = new Vector3(item.x, item.y, -50f);
		}

		for (int i = 0; i < m_chess.Length; i++)
		{
			cell 									currenCell 		= 	m_initCells[i].GetComponent<cell>();
			currenCell.occupires													= 1;
			m_chess[i].GetComponent<item_06_mg_chess>().OldCell						= m_initCells[i];
			// Only piece 6 is visible before the tool is applied; Start shows the rest.
			if (i != 6)
			{
				m_chess[i].Hide();
			}
		}

		SetstartPosFromItem();
	}

	/// <summary> Start. </summary>
	public override void Start()
	{
		base.Start();
		InventoryPanel.Show();
		MinigamePanel.Hide();
		// Input stays off until the 06_chess tool is applied; that callback turns it on and only
		// then attaches the drag handlers.
		readyToPlay = false;

		ShowTipOnClick(m_zoneApplyChess, "06_mg_chess_no_queens");

		AddApplyToolTask("06_chess", m_zoneApplyChess, (Task task) =>
			{
				GameState.Set("06_mg_chess_inserted");

				if (!task.complete)
				{
					PlaySound(m_sounds["apply_ches"], false);
				}

				readyToPlay = true;
				m_zoneApplyChess.Hide();
				m_zoneBlocker.Hide();

				foreach (Sprite item in m_chess)
				{
					item.Show();
				}

				InventoryPanel.Hide();
				MinigamePanel.Show();
				AddChessLogic();
			}, false);
	}

	/// <summary>
	/// Creates the matrex. </summary>
	private void CreateMatrex()
	{
		// Row r of the matrix comes from m_cells_r, with the column taken from the array index, so
		// each array may hold at most eight cells. Each array is nulled once copied.
		for (int i = 0; i < m_cells_0.Length; i++)
		{
			m_cells_matrix[0, i] = m_cells_0[i];
			m_cells_matrix[0, i].GetComponent<cell>().row = 0;
			m_cells_matrix[0, i].GetComponent<cell>().col = i;
			m_cells_matrix[0, i].GetComponent<cell>().isEmpty = true;
		}

		m_cells_0 = null;

		for (int i = 0; i < m_cells_1.Length; i++)
		{
			m_cells_matrix[1, i] = m_cells_1[i];
			m_cells_matrix[1, i].GetComponent<cell>().row = 1;
			m_cells_matrix[1, i].GetComponent<cell>().col = i;
			m_cells_matrix[1, i].GetComponent<cell>().isEmpty = true;
		}

		m_cells_1 = null;

		for (int i = 0; i < m_cells_2.Length; i++)
		{
			m_cells_matrix[2, i] = m_cells_2[i];
			m_cells_matrix[2, i].GetComponent<cell>().row = 2;
			m_cells_matrix[2, i].GetComponent<cell>().col = i;
			m_cells_matrix[2, i].GetComponent<cell>().isEmpty = true;
		}

		m_cells_2 = null;

		for (int i = 0; i < m_cells_3.Length; i++)
		{
			m_cells_matrix[3, i] = m_cells_3[i];
			m_cells_matrix[3, i].GetComponent<cell>().row = 3;
			m_cells_matrix[3, i].GetComponent<cell>().col = i;
			m_cells_matrix[3, i].GetComponent<cell>().isEmpty = true;
		}

		m_cells_3 = null;

		for (int i = 0; i < m_cells_4.Length; i++)
		{
			m_cells_matrix[4, i] = m_cells_4[i];
			m_cells_matrix[4, i].GetComponent<cell>().row = 4;
			m_cells_matrix[4, i].GetComponent<cell>().col = i;
			m_cells_matrix[4, i].GetComponent<cell>().isEmpty = true;
		}

		m_cells_4 = null;

		for (int i = 0; i < m_cells_5.Length; i++)
		{
			m_cells_matrix[5, i] = m_cells_5[i];
			m_cells_matrix[5, i].GetComponent<cell>().row = 5;
			m_cells_matrix[5, i].GetComponent<cell>().col = i;
			m_cells_matrix[5, i].GetComponent<cell>().isEmpty = true;
		}

		m_cells_5 = null;

		for (int i = 0; i < m_cells_6.Length; i++)
		{
			m_cells_matrix[6, i] = m_cells_6[i];
			m_cells_matrix[6, i].GetComponent<cell>().row = 6;
			m_cells_matrix[6, i].GetComponent<cell>().col = i;
			m_cells_matrix[6, i].GetComponent<cell>().isEmpty = true;
		}

		m_cells_6 = null;

		for (int i = 0; i < m_cells_7.Length; i++)
		{
			m_cells_matrix[7, i] = m_cells_7[i];
			m_cells_matrix[7, i].GetComponent<cell>().row = 7;
			m_cells_matrix[7, i].GetComponent<cell>().col = i;
			m_cells_matrix[7, i].GetComponent<cell>().isEmpty = true;
		}

		m_cells_7 = null;
	}

	/// <summary>
	/// Sets the start position from item substract from GameState.
	/// </summary>
	private void SetstartPosFromItem()
	{
		for (int i = 0; i < m_chess.Length; i++)
		{
			// A saved -1 means the piece was in the tray, and it is then left on its initial tray
			// cell.
			if (GameState.Has(name + "_progress_" + m_chess[i].name + "_row"))
			{
				int 	row 	= 	(int)(float)GameState.Get(name + "_progress_" + m_chess[i].name + "_row", (float)0);
				int 	col 	= 	(int)(float)GameState.Get(name + "_progress_" + m_chess[i].name + "_col", (float)0);

				item_06_mg_chess chess = m_chess[i].GetComponent<item_06_mg_chess>();

				if (row != -1 && col != -1)
				{
					// Frees the initial tray cell, then CanSet, given the saved cell's own
					// position, places the piece there and adds its attack counts. During Awake
					// every cell still reports isEmpty true from CreateMatrex, since cell.Update
					// has not run yet.
					m_initCells[i].GetComponent<cell>().occupires	=	0;
					CanSet(m_cells_matrix[row, col].pos, chess);
					m_chess[i].z 									= 	-100f;
					chess.OldCell									= 	null;
				}
			}
		}
	}

	/// <summary>
	/// Adds the chess logic.
	/// </summary>
	private void AddChessLogic()
	{
		foreach (var chessSprite in m_chess)
		{
			// Picking up a board piece first removes its own attack counts, so its lines don't
			// block its own drop.
			chessSprite.onMouseDown	+=	(MouseResponder mr)	=>
			{
				PlaySound(m_sounds["take_chess"], false);

				Sprite 	currentCell 	= 	mr as Sprite;

				item_06_mg_chess item 	= 	currentCell.GetComponent<item_06_mg_chess>();

				if (item.hasRoots)
				{
					ClearCells(item);
				}
				App.DragItem(currentCell, (Vector2 mp) =>
					{
						PlaySound(m_sounds["put_chess"], false);

						// CanSet both tests and performs the move. On success, with every piece
						// off the tray, OnComplete follows one second later.
						if (CanSet(mp, item))
						{
							if (IsWin())
							{
								PlaySound(m_sounds["final"], false);
								AddTimer(1, (Timer timer) =>
									{
										OnComplete();
									});
							}

							return true;
						}
						else
						{
							// A failed drop leaves row, col and hasRoots unchanged, so SetCells
							// re-adds the counts removed on pickup at the same square.
							if (item.hasRoots)
							{
								SetCells(item);
							}

							return false;
						}
					}, null, transform, false);
			};
		}
	}

	/// <summary>
	/// Use to clear cells.
	/// </summary>
	/// <param name="item">Item.</param>
	private void ClearCells(item_06_mg_chess item)
	{
		// Undoes SetCells along the row, the column and both diagonals, decrementing only counts
		// above zero. The piece's own square, left at 1 by SetCells, drops to 0 in the column loop
		// and is skipped by the later loops.
		int 	row 	= 	item.row;
		int 	col 	= 	item.col;

		if (item.hasRoots)
		{
			for (int i = 0; i < 8; i++)
			{
				if (m_cells_matrix[i, col].GetComponent<cell>().occupires > 0)
				{
					m_cells_matrix[i, col].GetComponent<cell>().occupires--;
				}
			}

			for (int i = 0; i < 8; i++)
			{
				if (m_cells_matrix[row, i].GetComponent<cell>().occupires > 0)
				{
					m_cells_matrix[row, i].GetComponent<cell>().occupires--;
				}
			}

			for (int i = 0; row + i < 8 && col + i < 8; i++)
			{
				if (m_cells_matrix[row + i, col + i].GetComponent<cell>().occupires > 0)
				{
					m_cells_matrix[row + i, col + i].GetComponent<cell>().occupires--;
				}
			}

			for (int i = 0; row - i >= 0 && col + i < 8; i++)
			{
				if (m_cells_matrix[row - i, col + i].GetComponent<cell>().occupires > 0)
				{
					m_cells_matrix[row - i, col + i].GetComponent<cell>().occupires--;
				}
			}

			for (int i = 0; row - i >= 0 && col - i >= 0; i++)
			{
				if (m_cells_matrix[row - i, col - i].GetComponent<cell>().occupires > 0)
				{
					m_cells_matrix[row - i, col - i].GetComponent<cell>().occupires--;
				}
			}

			for (int i = 0; row + i < 8 && col - i >= 0; i++)
			{
				if (m_cells_matrix[row + i, col - i].GetComponent<cell>().occupires > 0)
				{
					m_cells_matrix[row + i, col - i].GetComponent<cell>().occupires--;
				}
			}
		}
	}

	/// <summary>
	/// Sets the cells.
	/// </summary>
	/// <param name="item">Item.</param>
	private void SetCells(item_06_mg_chess item)
	{
		int 	row 	= 	item.row;
		int 	col 	= 	item.col;

		// Adds one to every square in the piece's column, row and both diagonals.
		for (int i = 0; i < 8; i++)
		{
			m_cells_matrix[i, col].GetComponent<cell>().occupires++;
		}

		for (int i = 0; i < 8; i++)
		{
			m_cells_matrix[row, i].GetComponent<cell>().occupires++;
		}

		for (int i = 0; row + i < 8 && col + i < 8; i++)
		{
			m_cells_matrix[row + i, col + i].GetComponent<cell>().occupires++;
		}

		for (int i = 0; row - i >= 0 && col + i < 8; i++)
		{
			m_cells_matrix[row - i, col + i].GetComponent<cell>().occupires++;
		}

		for (int i = 0; row - i >= 0 && col - i >= 0; i++)
		{
			m_cells_matrix[row - i, col - i].GetComponent<cell>().occupires++;
		}

		for (int i = 0; row + i < 8 && col - i >= 0; i++)
		{
			m_cells_matrix[row + i, col - i].GetComponent<cell>().occupires++;
		}

		// The own square was counted six times, once per loop at i = 0, and subtracting 5 leaves
		// 1. For a lone piece on (2, 3), that square ends at 1, as do (2, 0) and (5, 6).
		m_cells_matrix[item.row, item.col].GetComponent<cell>().occupires -= 5;
	}

	/// <summary>
	/// Determines whether this instance can set the specified mp item.
	/// </summary>
	/// <returns><c>true</c> if this instance can set the specified mp item; otherwise, <c>false</c>.</returns>
	/// <param name="mp">Mp.</param>
	/// <param name="item">Item.</param>
	private bool CanSet(Vector2 mp, item_06_mg_chess item)
	{
		Vector3 		newMousePosition 		= 	new Vector3(mp.x, mp.y, -M_DISTANS);

		// A hit on a non-empty board cell doesn't end the search, so the tray loop can still run
		// and the method can finally return false.
		foreach (ActiveZone item1 in m_cells_matrix)
		{
			if (item1.collider.bounds.Contains(newMousePosition))
			{
				cell 		cellCurrent		=	item1.GetComponent<cell>();

				if (cellCurrent.isEmpty)
				{
					item.row					=	cellCurrent.row;
					item.col					=	cellCurrent.col;
					item.transform.position		= 	cellCurrent.transform.position;
					item.hasRoots				=	true;
					item_06_mg_chess 	itemChess 	= 	item.GetComponent<item_06_mg_chess>();

					if (itemChess.OldCell != null)
					{
						itemChess.OldCell.GetComponent<cell>().occupires 	= 	0;
						itemChess.OldCell									=	null;
					}

					SetCells(item);
					return true;
				}
			}
		}


		// Tray drop: row and col become -1, which IsWin and OnLeave treat as off the board, and
		// the tray cell is marked occupied.
		foreach (ActiveZone item1 in m_initCells)
		{
			if (item1.collider.bounds.Contains(newMousePosition) && item1.GetComponent<cell>().isEmpty)
			{
				item.row					=	-1;
				item.col					=	-1;
				item.transform.position		= 	item1.transform.position;
				item.hasRoots				=	false;
				item_06_mg_chess itemChess 	= 	item.GetComponent<item_06_mg_chess>();

				if (itemChess.OldCell != null)
				{
					itemChess.OldCell.GetComponent<cell>().occupires 	= 	0;
					itemChess.OldCell									=	null;
				}

				item1.GetComponent<cell>().occupires					=	1;
				itemChess.OldCell										=	item1;
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Determines whether this instance is win.
	/// </summary>
	/// <returns><c>true</c> if this instance is win; otherwise, <c>false</c>.</returns>
	private bool IsWin()
	{
		foreach (Sprite item in m_chess)
		{
			// Pieces reach the board only on unattacked squares, so having none left in the tray
			// means none attack each other.
			if (item.GetComponent<item_06_mg_chess>().row == -1)
			{
				return false;
			}
		}

		return true;                
	}

	/// <summary>
	/// Raises the complete event.
	/// </summary>
	public override void OnComplete()
	{        
		base.OnComplete();
	}

	/// <summary>
	/// Raises the skip event.
	/// </summary>
	public override void OnSkip()
	{
		// Pieces move to their solution cells over one second. After 1.2 s, each board cell's
		// count is raised and its light hidden before OnComplete.
		m_inputBlocker.Show();
		for (int i = 0; i < m_chess.Length; i++)
		{
			m_chess[i].MoveTo(m_win_pos[i].pos, 1);
		}

		AddTimer(1.2f, (Timer timer) =>
		{
			foreach (ActiveZone item in m_cells_matrix)
			{
				item.GetComponent<cell>().occupires++;
				item.GetComponent<cell>().selfSprite.Hide();
			}

			OnComplete();
		});

		PlaySound(m_sounds["final"], false);
	}

	/// <summary>
	/// Sets the position of the win.
	/// </summary>
	private void SetWinPos()
	{
		// Each row and column is used once, and no two cells share a diagonal: r - c gives 0, 1,
		// 3, 6, -4, -1, -2, -3 and r + c gives 2, 13, 7, 6, 4, 5, 8, 11.
		m_win_pos.Add(m_cells_matrix[1, 1]);
		m_win_pos.Add(m_cells_matrix[7, 6]);
		m_win_pos.Add(m_cells_matrix[5, 2]);
		m_win_pos.Add(m_cells_matrix[6, 0]);
		m_win_pos.Add(m_cells_matrix[0, 4]);
		m_win_pos.Add(m_cells_matrix[2, 3]);
		m_win_pos.Add(m_cells_matrix[3, 5]);
		m_win_pos.Add(m_cells_matrix[4, 7]);
	}

	/// <summary>
	/// Raises the leave event.
	/// </summary>
	public override void OnLeave()
	{
		base.OnLeave();
		foreach (var item in m_chess)
		{
			// Saved as floats to match the float reads in SetstartPosFromItem; tray pieces store
			// -1.
			GameState.Set(name + "_progress_" + item.name + "_row", (float)item.GetComponent<item_06_mg_chess>().row);
			GameState.Set(name + "_progress_" + item.name + "_col", (float)item.GetComponent<item_06_mg_chess>().col);
		}
	}
}
