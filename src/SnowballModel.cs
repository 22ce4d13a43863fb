/*
 * Two abstract block bases each draw one model mesh as a standalone item. Initialize loads the
 * model mesh, moves its texture coordinates onto one cell of a 16 by 16 texture grid chosen by the
 * slot, and stores it. DrawBlock renders that stored mesh at twice the requested size, and neither
 * class emits terrain vertices. Initialize has to run before drawing, because the stored mesh
 * starts empty.
 */
using Engine;
using Engine.Graphics;
using Game;
using TemplatesDatabase;


namespace EconomyAPI
{
    public abstract class SnowballModel : Block
    {
        private int m_textureSlot;

        /// <summary>
        /// Only Initialize fills this mesh, by appending to it, so it stays empty until then.
        /// </summary>
        private BlockMesh m_standaloneBlockMesh = new BlockMesh();

        protected SnowballModel(int textureSlot)
        {
            m_textureSlot = textureSlot;
        }

        public override void Initialize()
        {
            Model model = ContentManager.Get<Model>("Models/Snowball");
            var boneToRootTransform = BlockMesh.GetBoneAbsoluteTransform(model.FindMesh("Snowball").ParentBone);
            BlockMesh blockMesh = new BlockMesh();
            blockMesh.AppendModelMeshPart(model.FindMesh("Snowball").MeshParts[0], boneToRootTransform * Matrix.CreateTranslation(0f, 0f, 0f));
            // The slot picks a grid cell row by row: slot 18 gives column 18 % 16 = 2 and row 18 /
            // 16 = 1, so coordinates shift by 0.125 and 0.0625.
            blockMesh.TransformTextureCoordinates(Matrix.CreateTranslation((m_textureSlot % 16) / 16f, (m_textureSlot / 16) / 16f, 0f));
            m_standaloneBlockMesh.AppendBlockMesh(blockMesh);
            base.Initialize();
        }

        /// <summary>
        /// The empty body adds no geometry for placed blocks of these types.
        /// </summary>
        public override void GenerateTerrainVertices(BlockGeometryGenerator generator, TerrainGeometrySubsets geometry, int value, int x, int y, int z)
        {
        }

        public override void DrawBlock(PrimitivesRenderer3D primitivesRenderer, int value, float size, ref Matrix matrix, DrawBlockEnvironmentData environmentData)
        {
            BlocksManager.DrawMeshBlock(primitivesRenderer, m_standaloneBlockMesh, 2f * size, ref matrix, environmentData);
        }
    }

    public abstract class DiamondModel : Block
    {
        private int m_textureSlot;

        private BlockMesh m_standaloneBlockMesh = new BlockMesh();

        protected DiamondModel(int textureSlot)
        {
            m_textureSlot = textureSlot;
        }

        public override void Initialize()
        {
            Model model = ContentManager.Get<Model>("Models/Diamond");
            var boneToRootTransform = BlockMesh.GetBoneAbsoluteTransform(model.FindMesh("Diamond").ParentBone);
            BlockMesh blockMesh = new BlockMesh();
            blockMesh.AppendModelMeshPart(model.FindMesh("Diamond").MeshParts[0], boneToRootTransform * Matrix.CreateTranslation(0f, 0f, 0f));
            // This uses the same slot-to-cell mapping as the snowball: slot 5 shifts coordinates
            // by 0.3125 horizontally and not at all vertically.
            blockMesh.TransformTextureCoordinates(Matrix.CreateTranslation((m_textureSlot % 16) / 16f, (m_textureSlot / 16) / 16f, 0f));
            m_standaloneBlockMesh.AppendBlockMesh(blockMesh);
            base.Initialize();
        }

        public override void GenerateTerrainVertices(BlockGeometryGenerator generator, TerrainGeometrySubsets geometry, int value, int x, int y, int z)
        {
        }

        public override void DrawBlock(PrimitivesRenderer3D primitivesRenderer, int value, float size, ref Matrix matrix, DrawBlockEnvironmentData environmentData)
        {
            BlocksManager.DrawMeshBlock(primitivesRenderer, m_standaloneBlockMesh, 2f * size, ref matrix, environmentData);
        }
    }
}
