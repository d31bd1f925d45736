/*
 * Builds a grid of randomly typed blocks and searches it for groups of touching blocks of the same
 * type. Map holds each cell's type, position and block; CreateMap fills it with random types, and
 * CreateBlock clones a matching template block into every cell. SaveMapLog pushes snapshots of the
 * map and the score, and UndoField and UndoPoint pop them. Both grids index as [row, column]: the
 * first index runs over COL from the top down, and the second runs over ROW from left to right.
 */
using UnityEngine;
using System.Collections.Generic;

public class Field : MonoBehaviour {

	/// <summary>
	/// 縦の数
	/// </summary>
	public static int COL = 10;

	/// <summary>
	/// 横の数
	/// </summary>
	public static int ROW = 10;

	/// <summary>
	/// ブロックの種類
	/// </summary>
	public static int BLOCK = 5;

	/// <summary>
	/// ブロックが生成される時のScale
	/// </summary>
	public readonly Vector3 SCALE = new Vector3(128f, 128f, 1f);

	/// <summary>
	/// マップの基礎情報
	/// </summary>
	public Map[,] map;

	/// <summary>
	/// マップの戻し用のリスト
	/// </summary>
	public List<Map[,]> mapLog;

	/// <summary>
	/// ポイントの戻し用のリスト
	/// </summary>
	public List<double> pointLog;

	/// <summary>
	/// ブロックの親
	/// </summary>
	public GameObject parent;

	/// <summary>
	/// ブロックのマテリアル
	/// </summary>
	public Block[] blockMaterial;



	/// <summary>
	/// ブロックを生成する
	/// </summary>
	/// <returns>
	/// 生成したブロック
	/// </returns>
	/// <param name='block'>
	/// 生成済みのブロック
	/// </param>
	public Block[,] CreateField(Block[,] block) {
		if(block != null) {
			for(int indexX = 0; indexX < block.GetLength(0); indexX++) {
				for(int indexY = 0; indexY < block.GetLength(1); indexY++) {
					if(block[indexX, indexY] != null) {
						block[indexX, indexY].Destroy(true);
					}
				}
			}
		}
		// A new field starts with empty undo history.
		this.mapLog = null;
		this.pointLog = null;
		block = new Block[Field.COL, Field.ROW];
		this.CreateMap();
		this.CreateBlock(block, this.map);
		return block;
	}

	/// <summary>
	/// Restores the most recent map snapshot and rebuilds every block from it. With no snapshot,
	/// the existing blocks are returned untouched. UndoPoint keeps its own stack, so callers pop
	/// both to keep the map and the score paired.
	/// </summary>
	public Block[,] UndoField(Block[,] block) {
		if(this.mapLog == null || mapLog.Count <= 0) {
			return block;
		}
		if(block != null) {
			for(int indexX = 0; indexX < block.GetLength(0); indexX++) {
				for(int indexY = 0; indexY < block.GetLength(1); indexY++) {
					if(block[indexX, indexY] != null) {
						block[indexX, indexY].Destroy(true);
					}
				}
			}
		}
		block = new Block[Field.COL, Field.ROW];
		// CreateBlock stores the new blocks into the snapshot's cells, and only then does the
		// snapshot become the live map.
		this.CreateBlock(block, mapLog[mapLog.Count - 1]);
		this.map = mapLog[mapLog.Count - 1];
		this.mapLog.RemoveAt(mapLog.Count - 1);
		return block;
	}

	public double UndoPoint(double point) {
		if(this.pointLog == null || pointLog.Count <= 0) {
			return point;
		}
		point = pointLog[pointLog.Count - 1];
		this.pointLog.RemoveAt(pointLog.Count - 1);
		return point;
	}

	/// <summary>
	/// Pushes one map snapshot and one score together. The map must already exist. Each cell goes
	/// through Map.Copy into a new array, so the stored array is separate from this.map.
	/// </summary>
	public void SaveMapLog(double point) {
		if(this.mapLog == null) {
			mapLog = new List<Map[,]>();
		}
		if(this.pointLog == null) {
			this.pointLog = new List<double>();
		}
		Map[,] logMap = new Map[Field.COL, Field.ROW];
		for(int indexX = 0; indexX < Field.COL; indexX++) {
			for(int indexY = 0; indexY < Field.ROW; indexY++) {
				logMap[indexX, indexY] = this.map[indexX, indexY].Copy();
			}
		}
		this.mapLog.Add(logMap);
		this.pointLog.Add(point);
	}

	/// <summary>
	/// マップを生成する
	/// </summary>
	private void CreateMap() {
		this.map = new Map[Field.COL, Field.ROW];
		// Cells fill the field's local scale, centred on its origin. With an x scale of 1280,
		// start is -640, addX is 128, and column 0 sits at -640 + 64 = -576. Rows start exactly at
		// the top edge, with no half-cell offset.
		float start = this.gameObject.transform.localScale.x * -0.5f;
		float top = this.gameObject.transform.localScale.y * 0.5f;
		float posX = 0;
		float posY = 0;
		float addX = this.gameObject.transform.localScale.x / Field.ROW;
		float addY = this.gameObject.transform.localScale.y / Field.COL;
		for(int indexX = 0; indexX < Field.COL; indexX++) {
			posY = top + -addY * indexX;
			for(int indexY = 0; indexY < Field.ROW; indexY++) {
				this.map[indexX, indexY] = new Map();
				posX =  start + addX * indexY + addX * 0.5f;
				this.map[indexX, indexY].position = new Vector2(posX, posY);
				// Gives an int from 0 to BLOCK - 1. Only the values 0 to 4 have a case, so a
				// larger BLOCK leaves those cells without a type from this switch.
				int value = Random.Range(0, Field.BLOCK);
				switch(value) {
				case 0:
					this.map[indexX, indexY].type = Block.Type.Diamond;
					break;
				case 1:
					this.map[indexX, indexY].type = Block.Type.Heart;
					break;
				case 2:
					this.map[indexX, indexY].type = Block.Type.Circle;
					break;
				case 3:
					this.map[indexX, indexY].type = Block.Type.Square;
					break;
				case 4:
					this.map[indexX, indexY].type = Block.Type.Star;
					break;
				}
			}
		}
	}

	/// <summary>
	/// ブロックを生成する
	/// </summary>
	/// <param name='block'>
	/// 生成済みのブロック
	/// </param>
	/// <param name='map'>
	/// マップ基礎情報。
	/// </param>
	private void CreateBlock(Block[,] block, Map[,] map) {
		this.EnableOff();
		if(block == null) {
			block = new Block[Field.COL, Field.ROW];
		}
		// One cell's size, which Resize applies as the block's scale.
		Vector2 size = new Vector2(this.gameObject.transform.localScale.x / Field.ROW, this.gameObject.transform.localScale.y / Field.COL);
		for(int indexX = 0; indexX < Field.COL; indexX++) {
			for(int indexY = 0; indexY < Field.ROW; indexY++) {
				// The first non-null template of the cell's type wins. Only the first BLOCK
				// templates are checked, and a cell whose type has no template stays null.
				for(int indexBlock = 0; indexBlock < this.blockMaterial.Length && indexBlock < BLOCK; indexBlock++) {
					if(this.blockMaterial[indexBlock] != null
					   && this.blockMaterial[indexBlock].type == map[indexX, indexY].type
					   && block[indexX, indexY] == null) {
						block[indexX, indexY] = Utility.CopyGameObject(this.blockMaterial[indexBlock].gameObject).GetComponent<Block>();
						block[indexX, indexY].gameObject.transform.parent = this.parent.transform;
						block[indexX, indexY].gameObject.SetActive(true);
						block[indexX, indexY].gameObject.name = "Block[" + indexX + ", " + indexY + "]";
						// Resize divides by the block's current scale, so the scale is reset to
						// one first. The sprite's scale then shrinks by 1/128, and the block's
						// scale becomes the cell size.
						block[indexX, indexY].gameObject.transform.localScale = Vector3.one;
						block[indexX, indexY].Resize(size);
						block[indexX, indexY].gameObject.transform.localPosition = new Vector3(map[indexX, indexY].position.x, map[indexX, indexY].position.y, block[indexX, indexY].gameObject.transform.localPosition.z);
						// The cell keeps a reference to its block, so undo snapshots record which
						// block sits in which cell.
						map[indexX, indexY].block = block[indexX, indexY];
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// マテリアルの表示を消す
	/// </summary>
	private void EnableOff() {
		if(this.blockMaterial == null) {
			return ;
		}
		for(int indexBlock = 0; indexBlock < this.blockMaterial.Length; indexBlock++) {
			if(this.blockMaterial[indexBlock] != null) {
				// Templates are hidden and shrunk to zero. Their clones are then turned back on
				// and rescaled in CreateBlock.
				this.blockMaterial[indexBlock].gameObject.transform.localScale = Vector3.zero;
				this.blockMaterial[indexBlock].gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 隣接する同じ種類のブロックをサーチする。
	/// </summary>
	/// <returns>
	/// つながった同じ種類のブロック。
	/// </returns>
	/// <param name='block'>
	/// ブロック
	/// </param>
	/// <param name='delete'>
	/// 消すブロック
	/// </param>
	/// <param name='x'>
	/// 判定元X
	/// </param>
	/// <param name='y'>
	/// 判定元Y
	/// </param>
	public List<Block> ChainBlockSearch(Block[,] block, List<Block> delete, int x, int y) {
		// Flood-fills from block[y, x] in the order right, down, left, up. Each unvisited
		// neighbour of the same type is added to the list, marked isDestroy and searched in turn.
		// The list is created on the first match and filled in place by the recursive calls. The
		// starting block gets added when a neighbour looks back at it: if A has a same-type block
		// B to its right, B is added, then B's left neighbour A is added. If no neighbour matches,
		// the result is null.
		if(this.map == null) {
			return null;
		}
		if(block == null) {
			return null;
		}
		if(block[y, x] == null) {
			return null;
		}
		Block.Type type = block[y, x].type;

		if(x + 1 < Field.ROW && block[y, x + 1] != null && block[y, x + 1].type == type && !CheckAlready(delete, block[y, x + 1])) {
			if(delete == null) {
				delete = new List<Block>();
			}
			delete.Add(block[y, x + 1]);
			block[y, x + 1].isDestroy = true;
			ChainBlockSearch(block, delete, x + 1, y);
		}
		if(y + 1 < Field.COL && block[y + 1, x] != null && block[y + 1, x].type == type && !CheckAlready(delete, block[y + 1, x])) {
			if(delete == null) {
				delete = new List<Block>();
			}
			delete.Add(block[y + 1, x]);
			block[y + 1, x].isDestroy = true;
			ChainBlockSearch(block, delete, x, y + 1);
		}
		if(x - 1 >= 0 && block[y, x - 1] != null && block[y, x - 1].type == type && !CheckAlready(delete, block[y, x - 1])) {
			if(delete == null) {
				delete = new List<Block>();
			}
			delete.Add(block[y, x - 1]);
			block[y, x - 1].isDestroy = true;
			ChainBlockSearch(block, delete, x - 1, y);
		}
		if(y - 1 >= 0 && block[y - 1, x] != null && block[y - 1, x].type == type && !CheckAlready(delete, block[y - 1, x])) {
			if(delete == null) {
				delete = new List<Block>();
			}
			delete.Add(block[y - 1, x]);
			block[y - 1, x].isDestroy = true;
			ChainBlockSearch(block, delete, x, y - 1);
		}
		return delete;
	}

	/// <summary>
	/// すべてのブロックでサーチを行い、消せるブロックがあるかを判断する。
	/// </summary>
	/// <returns>
	/// -1 : マップまたはブロックがない
	/// 0 : まだ、消すことができる
	/// 1 : ブロックがなくなった
	/// 2 : ブロックは残っているが、消せる手がない
	/// </returns>
	/// <param name='block'>
	/// ブロック
	/// </param>
	public int GetIsChain(Block[,] block) {
		// Returns 0 as soon as any block has a same-type neighbour. It returns 1 if every cell is
		// null or of type None, and 2 if blocks remain but no two touching blocks share a type.
		if(this.map == null) {
			return -1;
		}
		if(block == null) {
			return -1;
		}
		int value = 1;

		for(int indexX = 0; indexX < block.GetLength(0); indexX++) {
			for(int indexY = 0; indexY < block.GetLength(1); indexY++) {
				if(block[indexX, indexY] == null || block[indexX, indexY].type == Block.Type.None) {
					continue;
				}
				if(block[indexX, indexY].type != Block.Type.None) {
					value = 2;
				}
				if(indexY + 1 < Field.ROW && block[indexX, indexY + 1] != null && block[indexX, indexY + 1].type == block[indexX, indexY].type) {
					return 0;
				}
				if(indexX + 1 < Field.COL && block[indexX + 1, indexY] != null && block[indexX + 1, indexY].type == block[indexX, indexY].type) {
					return 0;
				}
				if(indexY - 1 >= 0 && block[indexX, indexY - 1] != null && block[indexX, indexY - 1].type == block[indexX, indexY].type) {
					return 0;
				}
				if(indexX - 1 >= 0 && block[indexX - 1, indexY] != null && block[indexX - 1, indexY].type == block[indexX, indexY].type) {
					return 0;
				}
			}
		}
		return value;
	}

	/// <summary>
	/// サーチ済みのブロックかを確認する。
	/// </summary>
	/// <returns>
	/// true  : サーチ済みのブロック
	/// false : 未サーチのブロック
	/// </returns>
	/// <param name='delete'>
	/// サーチ済みの一覧
	/// </param>
	/// <param name='block'>
	/// サーチ元のブロック
	/// </param>
	private bool CheckAlready(List<Block> delete, Block block) {
		// A null list means nothing has been visited yet.
		if(delete == null) {
			return false;
		}
		if(block == null) {
			// A null block counts as visited, so the search skips it.
			return true;
		}
		for(int index = 0; index < delete.Count; index++) {
			if(delete[index] != null && delete[index] == block) {
				return true;
			}
		}
		return false;
	}
}
