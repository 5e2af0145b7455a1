/*
 * A rectangular grid laid over a BoxCollider. It holds an int map indexed [row y, column x], where
 * 0 means passable, mirrored by a same-sized array of Cells_mg child objects. GenerateMap creates
 * the cell objects. On Start, ReInit reads the world bounds from the collider and rebuilds WIDTH,
 * HEIGHT, the cell array and the map from whatever Cells_mg objects exist. Map row 0 is the top
 * row while world y grows upward, so each conversion between positions and cells flips y.
 */
using System.Collections.Generic;
using UnityEngine;
using MG_Tools;

namespace MG_Tools
{
	public class Field_component : GameElement, IField
	{
		/// <summary>
		/// Only ReInit and GenerateMap set these. They are 0 before that, and cellWidth and
		/// cellHeight divide by them.
		/// </summary>
		protected		int	HEIGHT;
		protected		int	WIDTH;
		
		[SerializeField]
		private 		int[,]			m_map;
		protected 		Rect			bounds;
		private			Cells_mg[,] m_cells;
		
		[SerializeField]
		private bool m_editable				= true;
		
		[SerializeField]
		private bool m_showBlockedCells		= true;
        // Функции необходимые для нормальной работы поля

        // Высота и ширина поля
        public int height { get { return HEIGHT; } }
        public int width { get { return WIDTH; } }

        // Размер ячейки
        public float cellHeight
        {
            // The bounds height is split evenly: bounds 300 units tall with HEIGHT 6 give cells 50
            // units tall.
            get { return (bounds.yMax - bounds.yMin) / HEIGHT; }
        }

        public float cellWidth
        {
            get { return (bounds.xMax - bounds.xMin) / WIDTH; }
        }

        public int[,] map { get { return m_map; } }

        // Ячейка поля ( 0 - проходимая, остальные - нет )
		public virtual int this[int yPos, int xPos]
        {
            get 
			{ 
				// IsInBounds takes (x, y) while this indexer takes (y, x). Reads outside the grid
				// log a message and return -1 instead of throwing.
				if(IsInBounds(new Point(xPos, yPos)))
				{
					return m_map[yPos, xPos];
				}
				else
				{
					Debug.Log("BadPos: Not In Bounds!!!");
				}
			
				return -1;
			}
            set 
			{ 
				if(IsInBounds(new Point(xPos, yPos)))
				{
					// Writes update the cell object and the map together; ReInit rebuilds the map
					// from the cell types, so the two must agree.
					m_cells[yPos, xPos].type = value;
					m_map[yPos, xPos] = value;
				}
				else
				{
					Debug.Log("BadPos: Not In Bounds!!!");
				}
			}
        }
		
		public virtual int this[Point pos]
        {
            // The Point overload swaps into (y, x) order.
            get { return this[pos.y, pos.x]; }
            set { this[pos.y, pos.x] = value; }
        }

        // Область видимости поля
        public Rect rect
        {
            get { return bounds; }
        }



        // Для сохранения и загрузки размера коллайдера
        public Vector3 size
        {
            get { return GetComponent<BoxCollider>().size; }
            set { GetComponent<BoxCollider>().size = value; }
        }

		/// <summary>
		/// True when Cells_mg objects exist but m_map is null; ReInit rebuilds the map from them.
		/// </summary>
		public bool needReInit { get { if(m_map == null && this.GetObjects<Cells_mg>(false).Count > 0) return true; else return false; } }
		
		public Cells_mg[,] Cells{ get{ return m_cells; } }
		
		
		public bool editable { get{ return m_editable; } }
		// Методы поля

        // Создание всей нужной информации на основание бокс коллайдера
        public virtual void Init(BoxCollider collider)
        {
            // Bounds use the collider's world-space minimum corner and its x/y size; z is ignored.
            bounds = new Rect(collider.bounds.min.x, collider.bounds.min.y, collider.bounds.size.x, collider.bounds.size.y);
        }

        // Перевернуть Y
        public int RevertCoordY(int val)
        {
            // For val in 0..HEIGHT-1 this equals HEIGHT-1-val: with HEIGHT 5, row 0 maps to 4 and
            // row 4 to 0. Values outside that range fold back through Abs, e.g. val 5 gives 1 and
            // -1 gives 5.
            return Mathf.Abs(val - (HEIGHT - 1));
        }

        // Стырить координаты ближайшей ячейки
        public Vector3 GetNearestPos(Point coord)
        {
            // Returns the cell centre in world units, truncated to whole numbers, at a fixed z of
            // -100. With cellWidth 50 and xMin 0, column 2 gives x 125.
            return new Vector3((int)(coord.x * cellWidth + bounds.xMin + cellWidth / 2), 

                               (int)(RevertCoordY(coord.y) * cellHeight + bounds.yMin + cellHeight / 2), -100);
        }

        // Найти координаты в собственной системе координат
        public Vector2 PositionOnField(Vector3 tCurrentCoord)
        {
            // Offset of the position from the bounds' lower-left corner.
            return new Vector2(tCurrentCoord.x - bounds.xMin, tCurrentCoord.y - bounds.yMin);
        }

        //  Определить координаты ячейки по координатам центра игрового объекта
        public Point GetCoordByCenter(Vector3 tCurrentCoord)
        {
            Point p;
            p = new Point();

            // Casting truncates toward zero, so a value in (-1,0) would become column 0. The
            // middle branch turns it into -1 instead, e.g. -0.3 gives -1 and -2.5 gives -2.
            float valX = (PositionOnField(tCurrentCoord).x / cellWidth);

            if (valX >= 0)
            {
                p.x = (int)(valX);
            }
            else if (valX < 0 && valX > -1)
            {
                p.x = -1;
            }
            else if (valX <= -1)
            {
                p.x = -(int)(Mathf.Abs(valX));
            }

            float valY = (PositionOnField(tCurrentCoord).y / cellHeight);

            if (valY >= 0)
            {
                p.y = (int)(valY);
            }
            else if (valY < 0 && valY > -1 )
            {
                p.y = -1;
            }
            else if (valY <= -1)
            {
                p.y = -(int)(Mathf.Abs(valY));
            }

            // Flips the bottom-up field row into a top-down map row: with HEIGHT 5, the bottom row
            // 0 becomes 4, and -1 becomes 5, which lies outside the grid.
            p.y = HEIGHT - 1 - p.y;

            return p;
        }

        // Проверка, попадает ли координата в область видимости поля
        public bool IsInBounds(Point p)
        {
            // Valid cells have x in 0..WIDTH-1 and y in 0..HEIGHT-1.
            if (p.x >= WIDTH || p.x < 0 || p.y >= HEIGHT || p.y < 0)
                return false;
            else
                return true;
        }

        // Определить координатами ячейки заданный в параметрах направления
        public Point GetCoordByDir(Vector3 tCurrentCoord, Direction dir)
        {
            // Each direction probes half a cell plus 5 units past the position along its axis and
            // converts that point into a map cell. With cellWidth 50 and local x 75 (the centre of
            // column 1), Left probes 45, giving column 0, and Right probes 105, giving column 2.
            // Left and Down use FloorToInt, so probes past the left or bottom edge give column -1
            // or row HEIGHT, which IsInBounds rejects.
            if (dir == Direction.Left)
                return new Point(Mathf.FloorToInt((PositionOnField(tCurrentCoord).x - (cellWidth / 2 + 5)) / cellWidth), 
                                 RevertCoordY((int)(PositionOnField(tCurrentCoord).y / cellHeight)));
            if (dir == Direction.Right)
                return new Point((int)((PositionOnField(tCurrentCoord).x + cellWidth / 2 + 5) / cellWidth),
                                 RevertCoordY((int)(PositionOnField(tCurrentCoord).y / cellHeight)));
            if (dir == Direction.Up)
                return new Point((int)((PositionOnField(tCurrentCoord).x) / cellWidth),
                                 HEIGHT - 1 - (int)((PositionOnField(tCurrentCoord).y + cellHeight / 2 + 5) / cellHeight));
            if (dir == Direction.Down)
                return new Point((int)((PositionOnField(tCurrentCoord).x) / cellWidth),
                                 RevertCoordY(Mathf.FloorToInt((PositionOnField(tCurrentCoord).y - (cellHeight / 2 + 5)) / cellHeight)));

            // Any other direction, such as None, gives cell (0,0).
            return new Point(0, 0);
        }

        // Проверка, содержит ли карта значение type по координатам направления dir
        public bool IsAllowDirection(Vector3 partPos, Direction dir, int type)
        {
            Point poinrDir = new Point(GetCoordByDir(partPos, dir).x, GetCoordByDir(partPos, dir).y);

            // Passes only if the probed cell is inside the grid and its map value equals type
            // exactly.
            if (IsInBounds(poinrDir) && m_map[poinrDir.y, poinrDir.x] == type)
                return true;
            
            return false;
        }

        
        // Определить актуальное направление и оптимизированную дистанцию перемещения
        public Direction CurrDirection(Vector2 startPos, Vector2 nextPos, ref float distance)
        {
            // minX and maxX are reused for y below; dX and dY are absolute differences.
            float minX = Mathf.Min(startPos.x, nextPos.x);
            float maxX = Mathf.Max(startPos.x, nextPos.x);
            float dX = maxX - minX;

            minX = Mathf.Min(startPos.y, nextPos.y);
            maxX = Mathf.Max(startPos.y, nextPos.y);

            float dY = maxX - minX;

            // Moves under 0.1 on both axes count as none. An exact tie between dX and dY also
            // returns None, and then distance is left unchanged. For example, (0,0) to (3,1) gives
            // Right with distance 3.
            if (dY < 0.1f && dX < 0.1f)
                return Direction.None;

            if (dX > dY)
            {
                distance = dX;
                if (startPos.x > nextPos.x) return Direction.Left;
                return Direction.Right;
            }
            else if (dX < dY)
            {
                distance = dY;
                if (startPos.y > nextPos.y) return Direction.Down;
                return Direction.Up;
            }

            return Direction.None;
        }
        
        public void ShowMap()
        {
            // Logs one line per map row, top row first.
            for (int y = 0; y < HEIGHT; y++)
            {
                string	mapStr = string.Empty;
                for (int x = 0; x < WIDTH; x++)
                {
                    mapStr += (m_map[y, x] + " ");
                }

                Debug.Log(mapStr);
            }
        }
		
		public void ReInit()
		{
			List<Cells_mg> listCells = new List<Cells_mg>();
			Init(GetComponent<BoxCollider>());
			// Bounds are refreshed from the collider before any cells are gathered.
			foreach (Cells_mg component in this.GetObjects<Cells_mg>(false))
			{
                listCells.Add(component);
			}
			// No cells yet (GenerateMap makes them): no grid to build.
			if (listCells.Count == 0)
				return;
			
			int width = 0;
			int height = 0;
			// The grid size comes from the largest cell positions: cells reaching (4,2) give WIDTH
			// 5 and HEIGHT 3.
			for (int i=0; i<listCells.Count; i++)
			{
				if(listCells[i].cellPos.x > width)
				{
					width = listCells[i].cellPos.x;
				}
				if(listCells[i].cellPos.y > height)
				{
					height = listCells[i].cellPos.y;
				}
			}
			
			width += 1;
			height += 1;
			
			WIDTH = width;
			HEIGHT = height;
			
			m_cells = new Cells_mg[height, width];
			for (int i=0; i<height; i++)
			{
				for (int j=0; j<width; j++)
				{
					// Every (j, i) needs a cell, because the map loop below reads type from each
					// entry and Find yields null for a missing one.
					m_cells[i, j] = listCells.Find(c => c.cellPos == new Point(j, i));
				}
			}
			
			
			
			// The map is rebuilt from the cell types, so a value written through the indexer
			// survives a ReInit only through its cell.
			m_map = new int[height, width];
			for(int i=0; i<height; i++)
			{
				for(int j=0; j<width; j++)
				{
					m_map[i, j] = m_cells[i, j].type;
				}
			}
		}
		
		public void GenerateMap(int tWidth, int tHeight)
		{
			// Existing cells are not removed, and ReInit later gathers every cell it finds, so
			// call Clear before generating again.
			m_map = new int[tHeight, tWidth];
			HEIGHT = tHeight;
			WIDTH = tWidth;
			m_cells = new Cells_mg[tHeight, tWidth];
			// The collider size is split evenly between the cells, with a fixed depth of 10.
			Vector3 s_cell = new Vector3(size.x/tWidth, size.y/tHeight, 10);
			Vector3 v_cell = new Vector3(transform.position.x - size.x/2+s_cell.x/2, transform.position.y - size.y/2+s_cell.y/2, 10);
			for(int i=0; i<tHeight; i++)
			{
				for(int j=0; j<tWidth; j++)
				{
					m_cells[i, j] = Cells_mg.Create(j, i);
					m_cells[i, j].transform.parent = transform;
					m_cells[i, j].size = s_cell;
					
					// Column j steps right from the left edge and row i steps down from the top
					// edge, so row 0 is the top row, matching the map. A 100-wide field at x 0
					// with 4 columns puts the cell centres at -37.5, -12.5, 12.5 and 37.5. Cells
					// take the field's z; v_cell's z is not used.
					m_cells[i, j].transform.position = new Vector3(v_cell.x + s_cell.x*j, transform.position.y + size.y/2 - s_cell.y/2 - s_cell.y*i, transform.position.z);
				}
			}
		}
		
		public override void Awake()
        {
            base.Awake();
        }
		
		public void OnDrawGizmos()
		{
			// Draws the outline always, and the grid lines and blocked cells only when a map
			// exists.
			Vector3 v_cell = new Vector3(size.x/width, size.y/height, 10);
			Gizmos.color = Color.red;
			Gizmos.DrawLine(new Vector3(transform.position.x + size.x/2, transform.position.y + size.y/2), new Vector3(transform.position.x + size.x/2, transform.position.y - size.y/2));
			Gizmos.DrawLine(new Vector3(transform.position.x + size.x/2, transform.position.y + size.y/2), new Vector3(transform.position.x - size.x/2, transform.position.y + size.y/2));
			Gizmos.DrawLine(new Vector3(transform.position.x - size.x/2, transform.position.y - size.y/2), new Vector3(transform.position.x + size.x/2, transform.position.y - size.y/2));
			Gizmos.DrawLine(new Vector3(transform.position.x - size.x/2, transform.position.y - size.y/2), new Vector3(transform.position.x - size.x/2, transform.position.y + size.y/2));
			
			if(m_map != null)
			{
				Gizmos.color = Color.magenta;
				for(int i=0; i<width; i++)
				{
					Gizmos.DrawLine(new Vector3(transform.position.x - size.x/2 + v_cell.x*i, transform.position.y + size.y/2), new Vector3(transform.position.x - size.x/2 + v_cell.x*i, transform.position.y - size.y/2));
				}
				for(int i=0; i<height; i++)
				{
					Gizmos.DrawLine(new Vector3(transform.position.x + size.x/2, transform.position.y - size.y/2 + v_cell.y*i), new Vector3(transform.position.x - size.x/2, transform.position.y - size.y/2 + v_cell.y*i));
				}
				
				if(m_showBlockedCells)
				{
					for(int i=0; i<width; i++)
					{
						for(int j=0; j<height; j++)
						{
							// Gizmo row j counts up from the bottom, so RevertCoordY maps it to
							// the matching map row.
							if(map[RevertCoordY(j), i] != 0)
							{
								Gizmos.color = new Color(255, 0, 0, 250);
								Gizmos.DrawCube(new Vector3(transform.position.x - size.x/2 + v_cell.x/2 + v_cell.x*i, transform.position.y - size.y/2 + v_cell.y/2 + v_cell.y*j), v_cell);
							}
						}
					}
				}
			}
		}
		
		
		public void Clear()
		{
			if(m_cells != null)
			{
				// Relies on width and height still matching m_cells, which holds after ReInit or
				// GenerateMap.
				for(int i=width-1; i>=0; i--)
				{
					for(int j=height-1; j>=0; j--)
					{
						DestroyImmediate(m_cells[j, i].gameObject);
					}
				}
			}
			// With the cells and the map both gone, needReInit stays false until new cells exist.
			m_cells = null;
			m_map = null;
		}
		
		
    	public virtual void Start()
		{
			// With no cells, ReInit only refreshes the bounds and leaves m_map unchanged.
			ReInit();
		}
	}
}
