/*
 * Builds a flat grid mesh for sizeX by sizeZ cells and later fills its UVs from a tile atlas, one
 * tile id per cell. Each cell gets its own four vertices, so neighbouring cells can show different
 * tiles. SetMeshUVs must be called with the same sizes the mesh was built with.
 */
using UnityEngine;

namespace PELSALIA.Millennium {

    public static class MeshUtils {

        public const int MAX_X = 96;
        public const int MAX_Z = 96;

        public static Mesh BuildPlaneMesh(int sizeX, int sizeZ) {

            // A zero-width tile sits between every two real tiles, so sizeX 2 gives 3 tiles and 4
            // vertex columns.
            int numTilesX = (sizeX * 2) - 1;
            int numTilesZ = (sizeZ * 2) - 1;

            int numVerticeX = numTilesX + 1;
            int numVerticeZ = numTilesZ + 1;

            int numTiles = numTilesX * numTilesZ;
            int numTriangles = numTiles * 2;

            int numVertices = numVerticeX * numVerticeZ;

            // With 96 by 96 cells the grid has 192 × 192 = 36,864 vertices, under this limit.
            if (numVertices > 65000) {
                Debug.LogError("Too many vertices: " + numVertices + " max = 65000 vertices");
                return null;
            }

            Vector3[] vertices = new Vector3[numVertices];
            Vector3[] normals = new Vector3[numVertices];
            Vector2[] uv = new Vector2[numVertices];
            // uv stays all zero until SetMeshUVs fills it.
            int[] triangles = new int[numTriangles * 3];

            //gen vertices
            for (int z = 0; z < numVerticeZ; z++) {
                for (int x = 0; x < numVerticeX; x++) {
                    int vertexIndex = (z * numVerticeX) + x;

                    // Halving and rounding up maps vertex columns 0, 1, 2, 3 to positions 0, 1, 1,
                    // 2, which puts two vertices on each inner cell edge; rows run toward negative
                    // z.
                    int xPos = Mathf.CeilToInt(x / 2f);
                    int zPos = Mathf.CeilToInt(z / 2f);

                    vertices[vertexIndex] = new Vector3(xPos, 0, -zPos);
                    normals[vertexIndex] = Vector3.up;
                }
            }

            //gen tris
            for (int z = 0; z < numTilesZ; z++) {
                for (int x = 0; x < numTilesX; x++) {
                    int tileIndex = (z * numTilesX) + x;
                    int vertexIndex = (z * numVerticeX) + x;

                    int triIndex = tileIndex * 6;

                    // Each tile gets two triangles, wound to face up along the normals; the
                    // zero-width tiles produce degenerate triangles.
                    triangles[triIndex + 0] = vertexIndex + 0;
                    triangles[triIndex + 1] = vertexIndex + numVerticeX + 1;
                    triangles[triIndex + 2] = vertexIndex + numVerticeX + 0;
                    triangles[triIndex + 3] = vertexIndex + 0;
                    triangles[triIndex + 4] = vertexIndex + 0 + 1;
                    triangles[triIndex + 5] = vertexIndex + numVerticeX + 1;
                }
            }

            Mesh mesh = new Mesh {
                vertices = vertices,
                triangles = triangles,
                normals = normals,
                uv = uv
            };

            return mesh;
        }

        public static void SetMeshUVs(Mesh mesh, Texture tileSet, int sizeX, int sizeZ, int tileSize, int[] tilesIds) {

            Vector2[] uv = mesh.uv;

            int numTilesX = (sizeX * 2) - 1;
            int numTilesZ = (sizeZ * 2) - 1;

            int numVerticeX = numTilesX + 1;
            int numVerticeZ = numTilesZ + 1;

            //assign UVs

            for (int z = 0; z < numVerticeZ; z += 2) {
                for (int x = 0; x < numVerticeX - 1; x += 2) {
                    // Only even rows and columns start a real cell, whose corners are index, index
                    // + 1 and the two vertices below them in the next row. With sizeX 2, cell (1,
                    // 0) uses vertices 2, 3, 6 and 7.
                    int index = x + (numVerticeX * z);

                    int i = Mathf.FloorToInt(x / 2f);
                    int j = Mathf.FloorToInt(z / 2f);
                    // tilesIds is row-major with sizeX entries per row and needs sizeX × sizeZ
                    // entries.
                    int tileId = tilesIds[i + (j * sizeX)];

                    Vector2[] biomUvs = GetTileUVs(tileId, tileSet, tileSize, tileSize);

                    uv[index] = biomUvs[0];
                    uv[index + 1] = biomUvs[1];
                    uv[index + numVerticeX] = biomUvs[2];
                    uv[index + numVerticeX + 1] = biomUvs[3];
                }
            }

            mesh.uv = uv;
        }

        private static Vector2[] GetTileUVs(int tileIndex, Texture terrainTexture, int tileSizeX, int tileSizeY) {
            int tileGridX = terrainTexture.width / tileSizeX;
            int tileGridY = terrainTexture.height / tileSizeY;

            float tileUVWidth = 1f / tileGridX;
            float tileUVHeight = 1f / tileGridY;

            //pixel offset
            float pu = 1f / terrainTexture.width;
            float pv = 1f / terrainTexture.height;

            // indexX is the atlas row and indexY the column. For a 512 × 512 atlas of 128-pixel
            // tiles, tile 5 is row 1, column 1, giving u from 0.25 to 0.5 and v from 392/512 to
            // 264/512, including the 8-pixel top padding.
            int indexX = tileIndex / tileGridX;
            int indexY = tileIndex % tileGridX;

            int paddingTop = 8;
            float u1 = (int)(indexY * tileUVHeight * tileGridX) * (float)tileSizeX / terrainTexture.width;
            float v1 = ((int)((tileGridX - indexX) * tileUVWidth * tileGridY) * (float)tileSizeY + paddingTop) / terrainTexture.height;
            float u2 = (int)((indexY + 1) * tileUVHeight * tileGridX) * (float)tileSizeX / terrainTexture.width;
            float v2 = ((int)((tileGridX - 1 - indexX) * tileUVWidth * tileGridY) * (float)tileSizeY + paddingTop) / terrainTexture.height;

            // Each corner is pulled one pixel inward. The order is top-left, top-right,
            // bottom-left, bottom-right, which matches the vertex order used in SetMeshUVs.
            Vector2[] biomUvs = new Vector2[] {
            new Vector2(u1 + pu, v1 - pv),
            new Vector2( u2 - pu, v1 - pv),
            new Vector2(u1 + pu, v2 + pv),
            new Vector2(u2 - pu, v2 + pv)
        };

            return biomUvs;
        }
    }
}
