/*
 * Keeps one object pool of bomb tile instances per road tile shape and hands those instances out
 * to road cells. Awake publishes the instance for GetInstance, and Start builds every pool from
 * its prefab, so fetching or releasing before Start has run finds no pools. attachbombsToCell
 * takes an instance from the pool picked by the cell's type and moves it onto the cell.
 * releasebombs finds that same instance by matching the cell's bombObject and returns it to its
 * pool. Left and right variants of each half tile share one pool.
 */
using UnityEngine;


public class BombsController : MonoBehaviour {
		
	#region Singleton management
	
	private static BombsController _instance;
	/// <summary>
	/// Logs an error but still returns null when no Awake has set the instance, so callers get null
	/// rather than an exception here.
	/// </summary>
	public static BombsController GetInstance(){
		if(_instance == null) Debug.LogError("BombsController uninitialized");
		return _instance;
	}
	
	#endregion
	
	
	#region Pool sizes
	
	/// <summary>
	/// Passed to every pool's initialise, so all thirteen pools get the same count.
	/// </summary>
	public int poolInstanceCount;
	
	#endregion
	
	
	#region Prefabs
	
	/// <summary>
	/// createPools passes each of these prefabs to the pool of the matching name without checking
	/// that it is assigned.
	/// </summary>
	public GameObject bombTile_Switch;
	public GameObject bombTile_I;
	public GameObject bombTile_I_Half;
	public GameObject bombTile_I_Half_Front;
	public GameObject bombTile_I_Half_Rear;
	public GameObject bombTile_I_Half_Both;
	public GameObject bombTile_I_Half_Wide;
	public GameObject bombTile_I_Broken;
	public GameObject bombTile_I_Jump;
	public GameObject bombTile_I_JumpDuck;
	public GameObject bombTile_I_Duck;
	public GameObject bombTile_L;
	public GameObject bombTile_T;

	#endregion
	
	
	#region Instance pools

	private StaticModel_Pool _bombTiles_Switch;	
	public StaticModel_Pool bombTiles_Switch{
		get{ return _bombTiles_Switch; }
	}
	
	private StaticModel_Pool _bombTiles_I;	
	public StaticModel_Pool bombTiles_I{
		get{ return _bombTiles_I; }
	}
	
	private StaticModel_Pool _bombTiles_I_Half;	
	public StaticModel_Pool bombTiles_I_Half{
		get{ return _bombTiles_I_Half; }
	}
	
	private StaticModel_Pool _bombTiles_I_Half_Front;
	public StaticModel_Pool bombTiles_I_Half_Front{
		get{ return _bombTiles_I_Half_Front; }
	}
	
	private StaticModel_Pool _bombTiles_I_Half_Rear;
	public StaticModel_Pool bombTiles_I_Half_Rear{
		get{ return _bombTiles_I_Half_Rear; }
	}
	private StaticModel_Pool _bombTiles_I_Half_Both;
	public StaticModel_Pool bombTiles_I_Half_Both{
		get{ return _bombTiles_I_Half_Both; }
	}
	
	private StaticModel_Pool _bombTiles_I_Half_Wide;
	public StaticModel_Pool bombTiles_I_Half_Wide{
		get{ return _bombTiles_I_Half_Wide; }
	}

	private StaticModel_Pool _bombTiles_I_Broken;
	public StaticModel_Pool bombTiles_I_Broken{
		get{ return _bombTiles_I_Broken; }
	}

	private StaticModel_Pool _bombTiles_I_Jump;
	public StaticModel_Pool bombTiles_I_Jump{
		get{ return _bombTiles_I_Jump; }
	}

	private StaticModel_Pool _bombTiles_I_JumpDuck;
	public StaticModel_Pool bombTiles_I_JumpDuck{
		get{ return _bombTiles_I_JumpDuck; }
	}

	private StaticModel_Pool _bombTiles_I_Duck;
	public StaticModel_Pool bombTiles_I_Duck{
		get{ return _bombTiles_I_Duck; }
	}

	private StaticModel_Pool _bombTiles_L;	
	public StaticModel_Pool bombTiles_L{
		get{ return _bombTiles_L; }
	}
	
	private StaticModel_Pool _bombTiles_T;	
	public StaticModel_Pool bombTiles_T{
		get{ return _bombTiles_T; }
	}
	
	#endregion
		


	/// <summary>
	///  BombsController 초기화
	/// </summary>
	void Awake () 
	{
		// Set in Awake so GetInstance works before any Start runs, including this component's own
		// pool creation.
		_instance = this;	
	}
	
	
	
	/// <summary>
	/// Pool 생성 
	/// </summary>
	void Start () 
	{
		createPools();		
	}
	
	
	
	void Update () 
	{

	}
	
	
	
	/// <summary>
	/// Puts a bomb tile from the pool of the cell's type at the cell.
	/// </summary>
	public void attachbombsToCell( RoadCell cell )
	{
		// The cell keeps the fetched instance so releasebombs can find it later; a cell type that
		// getPool does not list gives no pool to fetch from.
		cell.bombObject = fetchTile( cell.type ).prefabInstance;
		cell.bombObject.transform.position = cell.transform.position;
	}
	
	
	
	/// <summary>
	/// Bombball을 반환하는 함수
	/// </summary>
	public void releasebombs( RoadCell cell  )
	{
		StaticModel_Pool bombs = getPool( cell.type );
		// Matches by instance identity against cell.bombObject. The pool is chosen from cell.type
		// again, so the cell's type must not change between attach and release, or the search
		// looks in the wrong pool.
		IPoolItem inst = bombs.items.Find( delegate(IPoolItem i){ return i.prefabInstance == cell.bombObject ;});
		
		// If the bomb is not found in that pool, nothing is released, and cell.bombObject is not
		// cleared in either case.
		if( inst != null ) 
			bombs.release( inst );
	}
	
	#region Create/fetch/reset pools
	
	/// <summary>
	/// 각각의 Bomb Set에 대한 타일을 만드는 역할. 
	/// </summary>
	public void createPools()
	{
		// Each call replaces every pool with a new one, so running it again drops the references
		// to the previous pools and their instances.
		_bombTiles_Switch = new StaticModel_Pool();
		_bombTiles_Switch.initialise( poolInstanceCount, bombTile_Switch );
		
		_bombTiles_I = new StaticModel_Pool();
		_bombTiles_I.initialise( poolInstanceCount, bombTile_I );
		
		_bombTiles_I_Half = new StaticModel_Pool();
		_bombTiles_I_Half.initialise( poolInstanceCount, bombTile_I_Half );
		
		_bombTiles_I_Half_Front = new StaticModel_Pool();
		_bombTiles_I_Half_Front.initialise( poolInstanceCount, bombTile_I_Half_Front );
		
		_bombTiles_I_Half_Rear = new StaticModel_Pool();
		_bombTiles_I_Half_Rear.initialise( poolInstanceCount, bombTile_I_Half_Rear );
		
		_bombTiles_I_Half_Both = new StaticModel_Pool();
		_bombTiles_I_Half_Both.initialise( poolInstanceCount, bombTile_I_Half_Both );
		
		_bombTiles_I_Half_Wide = new StaticModel_Pool();
		_bombTiles_I_Half_Wide.initialise( poolInstanceCount, bombTile_I_Half_Wide );

		_bombTiles_I_Broken = new StaticModel_Pool();
		_bombTiles_I_Broken.initialise( poolInstanceCount, bombTile_I_Broken );

		_bombTiles_I_Jump = new StaticModel_Pool();
		_bombTiles_I_Jump.initialise( poolInstanceCount, bombTile_I_Jump );

		_bombTiles_I_JumpDuck = new StaticModel_Pool();
		_bombTiles_I_JumpDuck.initialise( poolInstanceCount, bombTile_I_JumpDuck );

		_bombTiles_I_Duck = new StaticModel_Pool();
		_bombTiles_I_Duck.initialise( poolInstanceCount, bombTile_I_Duck );

		_bombTiles_L = new StaticModel_Pool();
		_bombTiles_L.initialise( poolInstanceCount, bombTile_L );
		
		_bombTiles_T = new StaticModel_Pool();
		_bombTiles_T.initialise( poolInstanceCount, bombTile_T );
	}	
	
	
	/// <summary>
	/// bombBall Tile를 가져온다
	/// </summary>
	public StaticModel_PoolItem fetchTile( RoadCell.cellType cellType )
	{
		StaticModel_Pool tileBombInstances = getPool( cellType );
		// The cast holds only if this pool hands out StaticModel_PoolItem objects, since fetch
		// returns the IPoolItem interface.
		StaticModel_PoolItem tileBombInstanceItem = (StaticModel_PoolItem)tileBombInstances.fetch();  
		
		return tileBombInstanceItem;
	}
	
	private StaticModel_Pool getPool( RoadCell.cellType cellType )
	{
		StaticModel_Pool tileBombInstances;
		
		// For example, I_Tile_Half_L and I_Tile_Half_R both return bombTiles_I_Half, so mirrored
		// halves draw from the same instances.
		switch( cellType )
		{
		case RoadCell.cellType.I_Tile_Switch:
			tileBombInstances = bombTiles_Switch;
			break;
			
		case RoadCell.cellType.I_Tile:
			tileBombInstances = bombTiles_I;
			break;
			
		case RoadCell.cellType.I_Tile_Half_L:
		case RoadCell.cellType.I_Tile_Half_R:
			tileBombInstances = bombTiles_I_Half;
			break;
			
		case RoadCell.cellType.I_Tile_Half_Front_L:
		case RoadCell.cellType.I_Tile_Half_Front_R:
			tileBombInstances = bombTiles_I_Half_Front;
			break;
			
		case RoadCell.cellType.I_Tile_Half_Rear_L:
		case RoadCell.cellType.I_Tile_Half_Rear_R:
			tileBombInstances = bombTiles_I_Half_Rear;
			break;

		case RoadCell.cellType.I_Tile_Half_Both_L:
		case RoadCell.cellType.I_Tile_Half_Both_R:
			tileBombInstances = bombTiles_I_Half_Both;
			break;

		case RoadCell.cellType.I_Tile_Half_Wide_L:
		case RoadCell.cellType.I_Tile_Half_Wide_R:
			tileBombInstances = bombTiles_I_Half_Wide;
			break;

		case RoadCell.cellType.I_Tile_Broken:
			tileBombInstances = bombTiles_I_Broken;
			break;
			
		case RoadCell.cellType.I_Tile_Jump:
			tileBombInstances = bombTiles_I_Jump;
			break;
			
		case RoadCell.cellType.I_Tile_JumpDuck:
			tileBombInstances = bombTiles_I_JumpDuck;
			break;
			
		case RoadCell.cellType.I_Tile_Duck:
			tileBombInstances = bombTiles_I_Duck;
			break;

		case RoadCell.cellType.L_Tile:
			tileBombInstances = bombTiles_L;
			break;
			
		case RoadCell.cellType.T_Tile:
			tileBombInstances = bombTiles_T;
			break;
		
		// Any other cell type yields null, and neither fetchTile nor releasebombs checks for it.
		default:
			tileBombInstances = null;
			break;
		}
		
		return tileBombInstances;
	}
	
	#endregion
	
}
