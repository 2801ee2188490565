/*
 * Builds a flat grid mesh for a tile map and assigns tileset UVs to it. BuildPlaneMesh creates
 * 2*size-1 cells per axis, with vertex positions rounded up to whole units. Each tile therefore
 * has its own four corners, with zero-width seam cells between tiles. SetMeshUVs must be called
 * with the same sizes to write each tile's corner UVs from GetTileUVs.
 */
using UnityEngine;

public static class MeshUtils
{
	public const int MAX_X = 96;
	public const int MAX_Z = 96;

	public static Mesh BuildPlaneMesh(int sizeX, int sizeZ)
	{
		// Example: sizeX 3 gives 5 cells and 6 vertex columns at x 0,1,1,2,2,3; the odd cells are
		// zero-width seams between three unit tiles.
		var numCellsX = 2 * sizeX - 1;
		var numCellsZ = 2 * sizeZ - 1;
		var numVerticesX = numCellsX + 1;
		var numVerticesZ = numCellsZ + 1;

		var numQuads = (numCellsX) * (numCellsZ);
		var numTris = numQuads * 2;
		var numVertices = (numVerticesX) * (numVerticesZ);

		// The limit keeps vertex indices within Unity's default 16-bit index range; 96 by 96 gives
		// 192*192 = 36864 vertices.
		if (numVertices > 65000)
		{
			Debug.LogError("Too many vertices: " + numVertices + " max = " + 65000 + " vertices");
			return null;
		}

		var vertices = new Vector3[numVertices];
		var normals = new Vector3[numVertices];
		var uvs = new Vector2[numVertices];
		var triangles = new int[numTris * 3];


		// initialize vertex related stuff

		for (var iz = 0; iz < numVerticesZ; iz++)
		{
			for (var ix = 0; ix < numVerticesX; ix++)
			{
				var idx = iz * numVerticesX + ix;

				var vtx_x = Mathf.CeilToInt(ix * 0.5f);
				var vtx_z = Mathf.CeilToInt(iz * 0.5f);

				vertices[idx] = new Vector3(vtx_x, 0, -vtx_z);
				normals[idx] = Vector3.up;
			}
		}

		// initialize triangle related stuff

		for (var iz = 0; iz < numCellsZ; iz++)
		{
			for (var ix = 0; ix < numCellsX; ix++)
			{
				var quadIdx = iz * numCellsX + ix;
				var triangleStartIdx = iz * numVerticesX + ix;

				var tris_idx = quadIdx * 6;

				// Both triangles share the quad's first corner and the corner one row down and one
				// column right; rows run toward negative z.
				triangles[tris_idx + 0] = triangleStartIdx + 0;
				triangles[tris_idx + 1] = triangleStartIdx + numVerticesX + 1;
				triangles[tris_idx + 2] = triangleStartIdx + numVerticesX;
				triangles[tris_idx + 3] = triangleStartIdx + 0;
				triangles[tris_idx + 4] = triangleStartIdx + 1;
				triangles[tris_idx + 5] = triangleStartIdx + numVerticesX + 1;
			}
		}

		var mesh = new Mesh()
		{
			vertices = vertices,
			triangles = triangles,
			normals = normals,
			uv = uvs
		};

		return mesh;
	}

	public static void SetMeshUVs(Mesh mesh, Texture tileSet, int sizeX, int sizeZ, int tileSize, int[] tilesIds)
	{
		var uvs = mesh.uv;
		var numCellsX = 2 * sizeX - 1;
		var numCellsZ = 2 * sizeZ - 1;
		var numVerticesX = numCellsX + 1;
		var numVerticesZ = numCellsZ + 1;

		// Steps by two, so only the first corner of each unit tile is visited; the tile's other
		// three corners are the next column and the same two columns one row further.
		for (var iz = 0; iz < numVerticesZ; iz += 2)
		{
			for (var ix = 0; ix < numVerticesX - 1; ix += 2)
			{
				var currentStep = ix + numVerticesX * iz;

				var offsetX = Mathf.FloorToInt(ix * 0.5f);
				var offsetZ = Mathf.FloorToInt(iz * 0.5f);
				// tilesIds is row-major with sizeX ids per row and must hold at least sizeX*sizeZ
				// entries; the tile starting at vertex (4, 2) reads index 2 + sizeX.
				var tileId = tilesIds[offsetX + offsetZ * sizeX];

				var uv = GetTileUVs(tileId, tileSet, tileSize, tileSize);

				uvs[currentStep] = uv[0];
				uvs[currentStep + 1] = uv[1];
				uvs[currentStep + numVerticesX] = uv[2];
				uvs[currentStep + numVerticesX + 1] = uv[3];
			}
		}
		mesh.uv = uvs;
	}

	private static Vector2[] GetTileUVs(int tileIndex, Texture terrainTexture, int tileSizeX, int tileSizeY)
	{
		var texResX = terrainTexture.width / tileSizeX; // X number of tiles in tileset
		var texResY = terrainTexture.height / tileSizeY; // Y number of tiles in tileset
		var texInvResX = 1.0f / texResX;
		var texInvResY = 1.0f / texResY;
		var texOffsetX = 1.0f / terrainTexture.width;
		var texOffsetY = 1.0f / terrainTexture.height;

		// Tiles are numbered row by row; with 4 tiles per row, tile 6 is row 1, column 2.
		var rowIdx = tileIndex / texResX;
		var colIdx = tileIndex % texResX;

		var overrideYPadding = 8; // number of pixels of padding between each tile in the tileset. 

		// to prevent bleeding of neighbor tiles, we must shrink the UV coords of each tile
		// here's a simple way to do that:
		var minX = ((int)(colIdx * texInvResY /* flip row and col */ * texResX) * tileSizeX) / (float)terrainTexture.width;
		// With a 4-by-4 grid of 256-pixel tiles on a 1024 texture, the factors cancel: tile 6
		// gives minX 0.5, maxX 0.75, minY (3*256+8)/1024 and maxY (2*256+8)/1024.
		var minY = (((int)((texResX - rowIdx) * texInvResX * texResY) * tileSizeY) + overrideYPadding) / (float)terrainTexture.height;
		var maxX = ((int)((colIdx + 1) * texInvResY * texResX) * tileSizeX) / (float)terrainTexture.width;
		var maxY = (((int)((texResX - 1 - rowIdx) * texInvResX * texResY) * tileSizeY) + overrideYPadding) / (float)terrainTexture.height;

		// Each edge moves one texel inward; in y, minY is the larger value, so subtracting from it
		// and adding to maxY also shrinks the rectangle.
		var tileUvs = new Vector2[]{
			new Vector2(minX + texOffsetX, minY - texOffsetY),  // bottom left
			new Vector2(maxX - texOffsetX, minY - texOffsetY),  // bottom right
			new Vector2(minX + texOffsetX, maxY + texOffsetY),  // top left
			new Vector2(maxX - texOffsetX, maxY + texOffsetY)  // top right
		};

		return tileUvs;
	}
}
