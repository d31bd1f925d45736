/*
 * Runs one round of a tap-to-clear block puzzle as a per-frame state machine driven by mode. Init
 * builds the grid through field and enters Judge. In Judge a tap on a block asks field for its
 * connected group; a group of at least MINIMUM_BREAK_LIMIT blocks is scored and marked. The
 * Destroy, Fall and Pack states then each wait for their listed blocks to report the matching
 * Block.Mode before acting, and Pack returns to Judge. Judge also asks field whether any move
 * remains and switches to Clear or GameOver, which lead to Window. The block grid, field.map and
 * the three working lists are shared by all states.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲームマネージャー.
/// </summary>
public class GameManager : MonoBehaviour {


	#region declaration variable
	// ボタン名クラス.
	public class ButtonName {
		/// <summary>
		/// タイトル画面.
		/// </summary>
		public const string Title = "Title";
		/// <summary>
		/// 取り消し.
		/// </summary>
		public const string Undo = "Undo";
	}


	/// <summary>
	/// モード.
	/// </summary>
	[System.Serializable]
	public enum Mode {
		/// <summary>
		/// None is the idle state; Create has no case in Update, so while it is set only Always
		/// runs each frame.
		/// </summary>
		None = 0, 
		Init, 
		Create, 
		Judge, 
		Destroy, 
		Fall, 
		Pack, 
		GameOver, 
		Clear, 
		Window, 
	}

	/// <summary>
	/// デフォルト基本点.
	/// </summary>
	public const float DEFAULT_POINT = 100.0f;

	/// <summary>
	/// 点数拡張割合.
	/// </summary>
	public const float UP_RATE = 0.5f;
	
	/// <summary>
	/// 最小限の個数判定をした.破壊数.
	/// </summary>
	public const int MINIMUM_BREAK_LIMIT = 2;
	
	/// <summary>
	/// モード.
	/// </summary>
	public Mode mode;

	/// <summary>
	/// スコアー.
	/// </summary>
	public UILabel score;

	/// <summary>
	/// スコアポイント.
	/// </summary>
	public double scorePoint = 0;

	/// <summary>
	/// フィールド設定.
	/// </summary>
	public Field field;

	/// <summary>
	/// ブロック配置生成.
	/// </summary>
	public Block[,] block;

	/// <summary>
	/// 消去用ブロック.
	/// </summary>
	public List<Block> deleteBlock;

	/// <summary>
	/// 落下用ブロック.
	/// </summary>
	public List<Block> fallBlock;

	/// <summary>
	/// 寄せ用ブロック.
	/// </summary>
	public List<Block> packBlock;

	/// <summary>
	/// リセット.
	/// </summary>
	public GameObject touch;

	/// <summary>
	/// マスク.
	/// </summary>
	public TweenColor masck;
	
	/// <summary>
	/// 演出.
	/// </summary>
	public Effect effect;

	/// <summary>
	/// ゲームオーバー.
	/// </summary>
	public TweenColor gameOver;

	/// <summary>
	/// ゲームクリア.
	/// </summary>
	public TweenPosition clear;
	
	/// <summary>
	/// ウィンドウ.
	/// </summary>
	public TweenScale window;

	/// <summary>
	/// ウィンドウスコア.
	/// </summary>
	public UILabel windowScore;

	/// <summary>
	/// 開いているか.
	/// </summary>
	public bool isWindow = false;

	/// <summary>
	/// マスクを開いているか.
	/// </summary>
	public bool isMasck = false;

	/// <summary>
	/// パーティクル.
	/// </summary>
	public List<GameObject> aster;
	#endregion

	/// <summary>
	/// アクティブ.
	/// </summary>
	void OnEnable() {
		// Each time the component is enabled the round restarts: the next Update runs Init, which
		// rebuilds the grid and clears the score.
		mode = Mode.Init;
	}

	/// <summary>
	/// 更新.
	/// </summary>
	void Update() {
		// One state handler runs per frame; handlers change mode themselves, so the next state's
		// work starts on the following frame.
		switch( mode ) {
		case Mode.None:
			None();
			break;
		case Mode.Init:
			Init();
			break;
		case Mode.Judge:
			Judge();
			break;
		case Mode.Destroy:
			Destroy();
			break;
		case Mode.Fall:
			Fall();
			break;
		case Mode.Pack:
			Pack();
			break;
		case Mode.GameOver:
			GameOver();
			break;
		case Mode.Clear:
			Clear();
			break;
		case Mode.Window:
			Window();
			break;
		}
		// Always runs after the state handler, so it sees the mode the handler has just set.
		Always();
	}
	
	/// <summary>
	/// 常に毎フレーム.
	/// </summary>
	void Always() {
		if( deleteBlock != null ) {
			// Walks backward so RemoveAt never shifts an unvisited entry past the index; entries
			// that now compare equal to null are dropped, which lets Destroy find no live entries
			// once every removed block is gone.
			for( int i = deleteBlock.Count - 1; i >= 0; i-- ) {
				if( deleteBlock[ i ] == null ) {
					deleteBlock.RemoveAt( i );
				}
			}
		}
		
		// Judge checks for remaining moves only while touch is active and deactivates it at once;
		// reactivating it in every other mode makes that check run once per entry into Judge.
		if( mode != Mode.Judge && touch != null && touch.activeSelf == false ) {
			touch.SetActive( true );
		}
	}

	/// <summary>
	/// 何もしない.
	/// </summary>
	void None() {
		//--------------------
		// 何もしない.
		//--------------------
	}
	
	/// <summary>
	/// 初期化.
	/// </summary>
	void Init() {
		// CreateField receives the current grid and returns the one that every later state reads
		// and rewrites.
		block = field.CreateField( block );
		
		if( gameOver != null ) {
			gameOver.enabled = false;
			gameOver.Reset();
		}
		
		if( clear != null ) {
			clear.enabled = false;
			clear.Reset();
		}
		
		if( window != null ) {
			window.enabled = false;
			window.Reset();
		}

		if( masck != null ) {
			masck.enabled = false;
			masck.Reset();
		}
		
		if( score != null ) {
			score.text = "0";
		}
		scorePoint = 0;

		// Clearing isWindow and isMasck lets Window show the result window and the mask again in
		// the next round.
		mode = Mode.Judge;
		isWindow = false;
		isMasck = false;
	}

	/// <summary>
	/// 判断.
	/// </summary>
	void Judge() {
		if( touch != null && touch.activeSelf ) {
			touch.SetActive( false );
			// GetIsChain returns a code: -1 and 0 keep the game in Judge waiting for a tap, 1
			// moves to Clear and 2 moves to GameOver.
			switch( field.GetIsChain( block ) ) {
			case -1:
				//--------------------
				// つながりが見つからない.未定義エラー.
				//--------------------
				break;
			case 0:
				//--------------------
				// つながりがあるので何もしない.
				//--------------------
				break;
			case 1:
				//--------------------
				// 消すブロックがなく、残りブロック数が 1 以下の為、クリア.
				//--------------------
				mode = Mode.Clear;
				break;
			case 2:
				//--------------------
				// 消すブロックがなく、残りブロック数が 2 個以上、
				// タッチできるブロックがなくなったので、ゲームオーバー.
				//--------------------
				mode = Mode.GameOver;
				break;
			}
		}
	}

	/// <summary>
	/// 破壊.
	/// </summary>
	void Destroy() {
		// Null means no group was marked, so there is nothing to wait for.
		if( deleteBlock == null ) {
			mode = Mode.Judge;
			return;
		}
		
		//--------------------
		// 削除対象ブロッックの判定が終わっているかどうか.
		//--------------------
		for( int i = 0; i < deleteBlock.Count; i++ ) {
			// Blocks are marked DestroyEffect when tapped; this returns frame after frame until
			// each live one has switched itself to Destroy.
			if( deleteBlock[ i ] != null && deleteBlock[ i ].mode != Block.Mode.Destroy ) {
				//--------------------
				// まだ削除対象ブロックの判定が終わっていない.
				//--------------------
				return;
			}
		}
		
		//--------------------
		// 全ての削除対象ブロックの判定が終わったので、削除.
		//--------------------
		for( int i = 0; i < deleteBlock.Count; i++ ) {
			if( deleteBlock[ i ] != null && deleteBlock[ i ].mode == Block.Mode.Destroy ) {
				deleteBlock[ i ].Destroy();
			}
		}
		
		//--------------------
		// まだ削除対象ブロッックがあるかどうか.
		//--------------------
		for( int i = 0; i < deleteBlock.Count; i++ ) {
			// Stays in Destroy while any entry still compares non-null; Always prunes entries as
			// they become null, so the fall only starts once the list holds no live block.
			if( deleteBlock[ i ] != null ) {
				//--------------------
				// まだ削除対象ブロックが残っていた.
				//--------------------
				return;
			}
		}
		
		//--------------------
		// ブロックが浮いたので、全てのブロックを落とす.
		//--------------------
		AllBlockFall();
		
		//--------------------
		// 全てのブロックを落としたので、落下のモードへ.
		//--------------------
		mode = Mode.Fall;
	}

	/// <summary>
	/// 落下.
	/// </summary>
	void Fall() {
		// AllBlockFall leaves fallBlock null when no block moved, so the fall step is skipped and
		// packing starts directly.
		if( fallBlock == null ) {
			//--------------------
			// 落下するブロックが無かったので、全てのブロックを寄せる.
			//--------------------
			AllBlockPack();

			//--------------------
			// 全てのブロックを寄せたので、寄せのモードへ.
			//--------------------
			mode = Mode.Pack;
			return;
		}
		
		//--------------------
		// 落下対象ブロッックの判定が終わっているかどうか.
		//--------------------
		for( int i = 0; i < fallBlock.Count; i++ ) {
			// AllBlockFall marks each moved block FallEffect; this waits until every live one
			// reports Fall.
			if( fallBlock[ i ] != null && fallBlock[ i ].mode != Block.Mode.Fall ) {
				//--------------------
				// まだ落下対象ブロックの判定が終わっていない.
				//--------------------
				return;
			}
		}
		
		//--------------------
		// 全ての落下対象ブロックの判定が終わったので、落下させる.
		//--------------------
		for( int i = 0; i < fallBlock.Count; i++ ) {
			if( fallBlock[ i ] != null && fallBlock[ i ].mode == Block.Mode.Fall ) {
				fallBlock[ i ].Fall();
			}
		}
		
		//--------------------
		// 全てのブロックを落としたので、寄せのモードへ.
		//--------------------
		AllBlockPack();
		mode = Mode.Pack;
	}

	/// <summary>
	/// 寄せ.
	/// </summary>
	void Pack() {
		// Null packBlock means AllBlockPack moved no column; the blocks keep their current modes
		// and play returns to Judge.
		if( packBlock == null ) {
			mode = Mode.Judge;
			return;
		}

		//--------------------
		// 寄せるブロッックの判定が終わっているかどうか.
		//--------------------
		for( int i = 0; i < packBlock.Count; i++ ) {
			if( packBlock[ i ] != null && packBlock[ i ].mode != Block.Mode.Pack ) {
				//--------------------
				// まだ寄せるブロックの判定が終わっていない.
				//--------------------
				return;
			}
		}
		
		//--------------------
		// 全ての寄せるブロックの判定が終わったので、落下させる.
		//--------------------
		for( int i = 0; i < packBlock.Count; i++ ) {
			if( packBlock[ i ] != null && packBlock[ i ].mode == Block.Mode.Pack ) {
				packBlock[ i ].Pack();
			}
		}
		
		//--------------------
		// 全てのブロックをモード変更.
		//--------------------
		AllBlockModeChange( Block.Mode.Normal, null );

		//--------------------
		// 全てのブロックを寄せたので、判断のモードへ.
		//--------------------
		mode = Mode.Judge;
	}
	
	/// <summary>
	/// ゲームオーバー.
	/// </summary>
	void GameOver() {
		// Only starts the game over tween; FinishGameOver is what switches to Window.
		if( gameOver != null && gameOver.enabled == false ) {
			gameOver.enabled = true;
		}
	}

	/// <summary>
	/// ゲームオーバー終了.
	/// </summary>
	void FinishGameOver() {
		mode = Mode.Window;
	}

	/// <summary>
	/// ステージクリア.
	/// </summary>
	void Clear() {
		if( clear != null && clear.enabled == false ) {
			clear.enabled = true;
		}
	}

	/// <summary>
	/// ステージクリア終了.
	/// </summary>
	void FinishClear() {
		mode = Mode.Window;
	}
	
	/// <summary>
	/// ウィンドウ.
	/// </summary>
	void Window() {
		// isWindow makes this block run once per round even if window.enabled becomes false again,
		// so the score is copied and the label cleared only once.
		if( window != null && window.enabled == false && isWindow == false ) {
			// The cast drops any fraction; with the shown constants every award is a multiple of
			// 50, so the total is whole.
			windowScore.text = ( ( int )scorePoint ).ToString();
			score.text = string.Empty;
			window.enabled = true;
			isWindow = true;
		}
		
		if( masck != null && masck.enabled == false && isMasck == false ) {
			masck.enabled = true;
			isMasck = true;
		}
	}
	
	/// <summary>
	/// オープンウィンドウ.
	/// リザルト画面を表示した時に呼ばれる.
	/// </summary>
	void OpenWindow() {
		// Stores the result locally with the saved player name, the truncated score, a local
		// timestamp and Global.country, then sends the name and score to the ranking server with a
		// third argument of 0.
		RankingManager.SaveLocalScore( RankingManager.LoadName(),
		                               ( ( int )scorePoint ).ToString(), 
		                               System.DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" ),
		                               Global.country );
		RankingManager.RegistScoreServer( RankingManager.LoadName(),
		                                  ( int )scorePoint, 
		                                  0 );

		// Turns on each assigned aster object, skipping empty slots; OnDisable turns them off
		// again.
		if( aster != null && aster.Count > 0 ) {
			for( int i = 0; i < aster.Count; i++ ) {
				if( aster[ i ] == null ) { continue; }
				aster[ i ].SetActive( true );
			}
		}
	}

	/// <summary>
	/// 全てのブロックモード削除.
	/// </summary>
	void AllBlockDestroy() {
		// Calls Destroy(true) on every live listed block whatever its mode, unlike the Destroy
		// state, which waits for each block to reach Block.Mode.Destroy.
		if( deleteBlock == null ) {
			return;
		}
		
		for( int i = 0; i < deleteBlock.Count; i++ ) {
			if( deleteBlock[ i ] != null ) {
				deleteBlock[ i ].Destroy( true );
			}
		}
	}

	/// <summary>
	/// 全てのブロックモード変更.
	/// </summary>
	/// <param name="mode">モード.</param>
	/// <param name="except">モードを変更ない対象のブロックモード.</param>
	void AllBlockModeChange( Block.Mode mode, params Block.Mode[] except ) {
		//--------------------
		// まだブロックがあるかどうか.
		//--------------------
		if( block == null ) {
			return;
		}
		
		//--------------------
		// モードを変更ない対象のブロックがある場合.
		//--------------------

		for( int x = 0; x < block.GetLength( 0 ); x++ ) {
			for( int y = 0; y < block.GetLength( 1 ); y++ ) {
				if( block[ x, y ] != null ) {
					bool check = true;
					// A null except, as Pack passes, changes every block; otherwise a block whose
					// current mode appears in except keeps its mode.
					if( except != null ) {
						for( int i = 0; i < except.Length; i++ ){
							if( block[ x, y ].mode == except[ i ] ) {
								check = false;
							}
						}
					}
					if( check == true ) {
						block[ x, y ].mode = mode;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// 選択したブロックモード変更.
	/// </summary>
	/// <param name="mode">モード.</param>
	/// <param name="except">モードを変更ない対象のブロックモード.</param>
	void SelectBlockModeChange( List<Block> block, Block.Mode mode, params Block.Mode[] except ) {
		//--------------------
		// まだブロックがあるかどうか.
		//--------------------
		if( block == null ) {
			return;
		}
		
		//--------------------
		// モードを変更ない対象のブロックがある場合.
		//--------------------
		for( int i = 0; i < block.Count; i++ ) {
			if( block[ i ] != null ) {
				bool check = true;
				// When called with no except values, except is an empty array and every live block
				// in the list changes.
				if( except != null ) {
					for( int j = 0; j < except.Length; j++ ){
						if( block[ i ].mode == except[ j ] ) {
							check = false;
						}
					}
				}
				if( check == true ) {
					block[ i ].mode = mode;
				}
			}
		}
	}

	/// <summary>
	/// すべてのブロック落下処理.
	/// </summary>
	void AllBlockFall() {
		if( block == null ) {
			return;
		}
		fallBlock = null;
		
		//--------------------
		// まだブロック配置がある場合、上から順に落とす対象を選択する.
		//--------------------
		for( int x = block.GetLength( 0 ) - 1; x >= 0; x-- ) {
			// The first index is the row, with larger indices lower on screen. For each row from
			// the bottom up and each column, the loop finds the first empty cell at or above that
			// row and pulls the nearest block above it down. Example column, top to bottom [A,
			// null, B, null]: row 3 is empty so B drops to 3, then row 2 is empty so A drops to 2,
			// giving [null, null, A, B].
			for( int y = block.GetLength( 1 ) - 1; y >= 0; y-- ) {
				int rootY = x;
				int fallTargetY = 0;
				int emptyY = 0;
				while( true ) {
					if( rootY < 0 ) {
						//--------------------
						// 落下対象が初期値のままで、
						// ブロックを落とす空白がなかったのでそのまま終了.
						//--------------------
						break;
					}
					
					//--------------------
					// 通知対象が空白状態だったら下記処理を行う.
					//--------------------
					if( block[ rootY, y ] == null ) {
						emptyY = rootY;
						// The cell is empty now; a block falling into it sets its type again.
						field.map[ emptyY, y ].type = Block.Type.None;
						while( true ) {
							rootY--;
							if( rootY < 0 ) {
								//--------------------
								// 落下対象が初期値のままで、
								// ブロックを落とす空白がなかったのでそのまま終了.
								//--------------------
								break;
							}
							
							// Only the nearest block above the gap moves in one pass; gaps left
							// behind it are filled when later rows are visited.
							if( block[ rootY, y ] != null ) {
								//--------------------
								// 通知対象が空白場所から遡るって値がある場合は下記処理を行う.
								//--------------------
								fallTargetY = rootY;
								
								//--------------------
								// 指定した空白場所に落下対象を詰める.
								//--------------------
								block[ emptyY, y ] = block[ fallTargetY, y ];
								// FallEffect puts the block in the set that Fall waits on;
								// movePosition keeps the block's own z, so only x and y change.
								block[ emptyY, y ].mode = Block.Mode.FallEffect;
								field.map[ emptyY, y ].block = block[ emptyY, y ];
								field.map[ emptyY, y ].type = block[ emptyY, y ].type;
								block[ emptyY, y ].movePosition = new Vector3(
									field.map[ emptyY, y ].position.x,
									field.map[ emptyY, y ].position.y,
									block[ emptyY, y ].gameObject.transform.localPosition.z );
								
								//--------------------
								// 空白になったトコ対象に初期値を入れる.
								//--------------------
								block[ fallTargetY, y ] = null;
								field.map[ fallTargetY, y ].block = null;
								field.map[ fallTargetY, y ].type = Block.Type.None;

								//--------------------
								// 落とされるブロックのリストを作る.
								//--------------------
								if( fallBlock == null ) {
									// Created lazily, so a grid with no gaps leaves fallBlock
									// null, which Fall treats as nothing to drop.
									fallBlock = new List<Block>();
								}
								fallBlock.Add( block[ emptyY, y ] );
								
								break;
							}
						}
						// After the first empty cell is handled, this row and column pair is done.
						break;
					}
					
					rootY--;
				}
			}
		}
	}

	/// <summary>
	/// すべてのブロック寄せ処理.
	/// </summary>
	void AllBlockPack() {
		if( block == null ) {
			return;
		}
		packBlock = null;
		
		//--------------------
		// まだブロック配置がある場合、右から順に左へ寄せる対象を選択する.
		//--------------------
		for( int y = 0; y < block.GetLength( 1 ); y++ ) {
			// A column counts as empty when its bottom-row cell is null, which holds after falling
			// has compacted each column downward.
			if( block[ block.GetLength( 0 ) - 1, y ] == null ) {
				int rootY = y;
				int emptyY = rootY;
				int packTargetY = 0;
				// Scans right from the empty column for the first non-empty one and moves all of
				// its cells left into the gap. Example bottom row [A, null, null, B]: column 1 is
				// empty, column 3 is found and shifted to 1, giving [A, B, null, null]; column 2
				// then finds nothing to its right.
				while( true ) {
					if( rootY >= block.GetLength( 1 ) ) {
						//--------------------
						// 寄せ対象が初期値のままで、
						// ブロックを寄せる空白がなかったのでそのまま終了.
						//--------------------
						break;
					}
					
					//--------------------
					// 通知対象が空白状態だったら下記処理を行う.
					//--------------------
					if( block[ block.GetLength( 0 ) - 1, rootY ] != null ) {
						packTargetY = rootY;
						
						for( int x = 0; x < block.GetLength( 0 ); x++ ) {
							//--------------------
							// 通知対象が空白場所から遡るって値がある場合は下記処理を行う.
							//--------------------
							if( block[ x, packTargetY ] != null ) {
								
								//--------------------
								// 指定した空白場所に落下対象を詰める.
								//--------------------
								block[ x, emptyY ] = block[ x, packTargetY ];
								// PackEffect puts the block in the set that Pack waits on before
								// calling Pack on it.
								block[ x, emptyY ].mode = Block.Mode.PackEffect;
								field.map[ x, emptyY ].block = block[ x, emptyY ];
								field.map[ x, emptyY ].type = block[ x, emptyY ].type;
								block[ x, emptyY ].movePosition = new Vector3(
									field.map[ x, emptyY ].position.x,
									field.map[ x, emptyY ].position.y,
									block[ x, emptyY ].gameObject.transform.localPosition.z );
								
								//--------------------
								// 空白になったトコ対象に初期値を入れる.
								//--------------------
								block[ x, packTargetY ] = null;
								field.map[ x, packTargetY ].block = null;
								field.map[ x, packTargetY ].type = Block.Type.None;

								//--------------------
								// 落とされるブロックのリストを作る.
								//--------------------
								if( packBlock == null ) {
									packBlock = new List<Block>();
								}
								packBlock.Add( block[ x, emptyY ] );
							}
						}
						break;
					}
					
					rootY++;
				}
			}
		}
	}

	/// <summary>
	/// クリック.
	/// </summary>
	void OnClick( TouchUtility touch ) {
		if( touch == null ) {
			return;
		}
		
		JudgeOnClick( touch );
	}

	/// <summary>
	/// オンクリック判定.
	/// </summary>
	/// <param name="touch">タッチ.</param>
	void JudgeOnClick( TouchUtility touch ) {
		// Taps are ignored outside Judge, so a tap during the destroy, fall or pack steps does
		// nothing.
		if( mode != Mode.Judge ) {
			return;
		}
		
		if( touch == null ) {
			return;
		}
		
		if( block == null ) {
			return;
		}
		
		if( field == null ) {
			return;
		}

		switch( touch.name ) {
		case ButtonName.Title:
			break;
		case ButtonName.Undo:
			// Undo replaces the grid and the score with the state that field stored through
			// SaveMapLog before the last accepted move.
			block = field.UndoField( block );
			scorePoint = field.UndoPoint( scorePoint );
			// This writes the raw double, while the animated handler writes an int.
			score.text = scorePoint.ToString();
			break;
		default:
			for( int x = 0; x < block.GetLength( 0 ); x++ ) {
				for( int y = 0; y < block.GetLength( 1 ); y++ ) {
					// The tapped block is found by comparing game objects across the whole grid.
					if( block[ x, y ] != null && block[ x, y ].gameObject.Equals( touch.gameObject ) ) {
						// The arguments are passed column first, then row; the previous
						// deleteBlock list is passed in as well.
						deleteBlock = field.ChainBlockSearch( block, deleteBlock, y, x );
						// Example: a group of 3 passes the limit of 2, so the grid and score are
						// logged for Undo before scoring, and the blocks start their
						// DestroyEffect.
						if( deleteBlock != null && deleteBlock.Count >= MINIMUM_BREAK_LIMIT ) {
							field.SaveMapLog( scorePoint );
							PointCount( deleteBlock.Count );
							SelectBlockModeChange( deleteBlock, Block.Mode.DestroyEffect );
							
							if( effect != null ) {
								effect.TweenEffect( deleteBlock.Count );
							}
							mode = Mode.Destroy;
							return;
						} else {
							// A group below the limit is dropped, so nothing is removed and the
							// mode stays Judge.
							deleteBlock = null;
						}
					}
				}
			}
			break;
		}
	}

	/// <summary>
	/// ポイント計算.
	/// </summary>
	/// <param name="count">つながったブロックの数.</param>
	void PointCount( double count ) {
		if( count <= 0 ) {
			return;
		}
		double cal = 1;
		// Each block beyond the minimum of 2 adds UP_RATE to the multiplier. Example: count 4
		// gives cal 1 + 0.5 + 0.5 = 2, so point = 100 × 4 × 2 = 800; count 2 gives 200.
		for( int i = 0; i < count - MINIMUM_BREAK_LIMIT; i++ ) {
			cal += UP_RATE;
		}
		
		double point = DEFAULT_POINT * count * cal;
		scorePoint += point;
		// The total changes at once; the label then counts from the old total to the new one over
		// 0.5 seconds through PointCountHandler.
		iTween.ValueTo( this.gameObject,
		               iTween.Hash( 
			"from", scorePoint - point,
			"to", scorePoint,
			"time", 0.5f,
			"onupdate", "PointCountHandler" ) );
	}
	
	/// <summary>
	/// スコアスコア数.
	/// </summary>
	/// <param name="count">Count.</param>
	void PointCountHandler( int count ) {
		score.text = count.ToString();
	}
	
	/// <summary>
	/// ディスアクティブ.
	/// </summary>
	void OnDisable() {
		// Turns off the aster objects that OpenWindow turned on.
		if( aster != null && aster.Count > 0 ) {
			for( int i = 0; i < aster.Count; i++ ) {
				if( aster[ i ] == null ) { continue; }
				aster[ i ].SetActive( false );
			}
		}
	}
}
