/*
 * Checks each mod feature against the world that World.Create builds afresh for every test: block
 * registration, model drawing, the Home item, thrown balls, the digging creature and the level
 * panel. Each test then reads the project's subsystems and terrain to see what the mod changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EconomyAPI;
using Engine;
using Engine.Graphics;
using Engine.Input;
using Game;
using GameEntitySystem;
using Xunit;

// The host's state (block table, current project, input) is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	[Fact]
	public void ModBlocksAreRegisteredAtTheirIndexAndToolsCarryTheirColoursSlots()
	{
		World.Create();
		Type[] modBlocks = typeof(API).Assembly.GetTypes().Where(type => type.IsSubclassOf(typeof(Block)) && !type.IsAbstract).ToArray();
		Assert.Equal(27, modBlocks.Length);
		Assert.All(modBlocks, type => Assert.IsType(type, BlocksManager.Blocks[(int)type.GetField("Index").GetValue(null)]));
		string[] colours = { "Blue", "Cyan", "YellowGreen", "Red" };
		ToolBlock[] tools = BlocksManager.Blocks.OfType<ToolBlock>().ToArray();
		Assert.Equal(20, tools.Length);
		Assert.All(tools, tool =>
		{
			string name = tool.GetType().Name;
			Assert.Equal(63, tool.HandleTextureSlot);
			// Head slots run from 219 by colour: Blue 219, Cyan 220, YellowGreen 221, Red 222. A
			// name that starts with no colour gives 218 and fails.
			Assert.Equal(219 + Array.FindIndex(colours, colour => name.StartsWith(colour + "Crystal")), tool.HeadTextureSlot);
			// A tool's name ends with its base type's name less Block, so a type derived from
			// AxeBlock must end in Axe.
			Assert.EndsWith(tool.GetType().BaseType.Name.Replace("Block", ""), name);
		});
	}

	[Theory]
	[InlineData(RedCrystalChunk.Index, 40)]
	[InlineData(LightningBall.Index, 139)]
	public void ModelItemIsDrawnWithItsSlotsTextureOffsetAtTwiceTheSize(int index, int slot)
	{
		World.Create();
		PrimitivesRenderer3D renderer = new PrimitivesRenderer3D();
		Matrix matrix = Matrix.CreateTranslation(1f, 2f, 3f);
		BlocksManager.Blocks[index].DrawBlock(renderer, index, 0.5f, ref matrix, new DrawBlockEnvironmentData());
		// The placeholder model's second vertex is (1, 0, 0). DrawMeshBlock scales it by 0.5 and
		// adds (1, 2, 3), so (2, 2, 3) holds only if the item's mesh is twice the model's size.
		Assert.Equal(new Vector3(2f, 2f, 3f), renderer.Vertices[1].Position);
		// The placeholder's texture coordinates are 0, so each vertex carries only the slot's
		// offset: slot 40 gives (0.5, 0.125) and slot 139 gives (0.6875, 0.5).
		Assert.All(renderer.Vertices, vertex => Assert.Equal(new Vector3(slot % 16 / 16f, slot / 16 / 16f, 0f), vertex.TextureCoordinates));
	}

	[Theory]
	[InlineData(5.5f, 5)]
	[InlineData(-2.5f, -3)]
	public void HomePlacesAHouseAtTheAimedSpotAndIsUsedUpOnlyOnAHit(float aimXZ, int cellXZ)
	{
		Project project = World.Create();
		TerrainData terrain = project.FindSubsystem<SubsystemTerrain>(true).TerrainData;
		List<(int Value, int Count, Vector3 Position)> pickables = project.FindSubsystem<SubsystemPickables>(true).Pickables;
		ComponentMiner miner = project.FindSubsystem<SubsystemPlayer>(true).ComponentPlayer.Entity.FindComponent<ComponentMiner>(true);
		miner.ActiveBlockValue = Home.Index;
		miner.ActiveBlockCount = 2;
		Assert.False(miner.Use(new Vector3(5.5f, 7.5f, 5.5f), new Vector3(0f, 1f, 0f)));
		Assert.Equal(2, miner.ActiveBlockCount);
		Assert.Empty(pickables);
		// Aims of 5.5 and -2.5 fall in cells 5 and -3, the floors of each coordinate; an item is
		// used only here, after the miss above left the count at 2.
		Assert.True(miner.Use(new Vector3(aimXZ, 7.5f, aimXZ), new Vector3(0f, -1f, 0f)));
		Assert.Equal(1, miner.ActiveBlockCount);
		// The ray enters the ground's top in the cell below the aim; blocks go one layer lower, pickables not.
		Func<string, bool> placed = house => ContentManager.Get<string>(house).Split('\r').Select(line => line.Split(';')).All(field =>
		{
			// Each line of a house file holds offsets x, y and z, then contents, light and data,
			// then either block or a pickable count; y counts up from the ground's top at 3.
			int x = cellXZ + int.Parse(field[0]), y = 3 + int.Parse(field[1]), z = cellXZ + int.Parse(field[2]);
			int value = TerrainData.MakeBlockValue(int.Parse(field[3]), int.Parse(field[4]), int.Parse(field[5]));
			return field[6] == "block" ? terrain.GetCellValue(x, y - 1, z) == value : pickables.Contains((value, int.Parse(field[6]), new Vector3(x, y, z)));
		});
		// Exactly one of the two houses must match, so the result is one house or the other, never
		// both and never a mix.
		Assert.True(placed("Home/house1") ^ placed("Home/house2"));
	}

	[Fact]
	public void ThrownLightningBallStrikesWhereItLandsAndOtherBallsDoNot()
	{
		Project project = World.Create();
		SubsystemProjectiles projectiles = project.FindSubsystem<SubsystemProjectiles>(true);
		List<Vector3> strikes = project.FindSubsystem<SubsystemSky>(true).LightningStrikes;
		projectiles.FireProjectile(TransferBall.Index, new Vector3(3.5f, 7.5f, 3.5f), new Vector3(0f, -8f, 0f));
		Assert.Empty(strikes);
		projectiles.FireProjectile(LightningBall.Index, new Vector3(3.5f, 7.5f, 3.5f), new Vector3(0f, -8f, 0f));
		// The ball enters the ground's top 4.5 blocks below its start at y 7.5, so the single
		// strike lands at y 3.
		Assert.True((Assert.Single(strikes) - new Vector3(3.5f, 3f, 3.5f)).Length() < 0.001f);
	}

	[Theory]
	[InlineData(2, 1.5f, 0, 0.5f, -1)]
	[InlineData(3, 1.5f, 3, 0.5f, -1)]
	[InlineData(2, 4.5f, 2, 0.5f, -1)]
	[InlineData(2, 1.5f, 0, -0.5f, -2)]
	public void CreatureNearThePlayerDigsACellOnceItsBudgetPaysForIt(int contents, float playerX, int contentsAfter, float creatureX, int cellX)
	{
		Project project = World.Create();
		TerrainData terrain = project.FindSubsystem<SubsystemTerrain>(true).TerrainData;
		// The cases: dirt is dug to air; contents 3 stays; with the player at x 4.5 nothing is
		// dug; a creature at x -0.5 moves the dug cell to x -2.
		terrain.SetCellValue(cellX, 2, -1, contents);
		project.FindSubsystem<SubsystemPlayer>(true).ComponentPlayer.ComponentBody.Position = new Vector3(playerX, 3f, 0.5f);
		project.Entities.Last().FindComponent<ComponentBody>(true).Position = new Vector3(creatureX, 3f, 0.5f);
		// The first budget point comes on the 22nd pass, and a pass runs every 11th frame.
		for (int frame = 1; frame < 242; frame++)
		{
			GameManager.Update(0.016f);
		}
		Assert.Equal(contents, terrain.GetCellContents(cellX, 2, -1));
		GameManager.Update(0.016f);
		Assert.Equal(contentsAfter, terrain.GetCellContents(cellX, 2, -1));
		// The cell east of the target stays dirt, so only that one cell is dug.
		Assert.Equal(2, terrain.GetCellContents(cellX + 1, 2, -1));
	}

	[Theory]
	[InlineData(9, 1, 2, "Speed_Lv2", 0)]
	[InlineData(9, 0, 1, "Speed_Lv1", 0)]
	[InlineData(8, 1, 1, "Speed_Lv1", 1)]
	public void LevelPanelSpendsAPointOnAClickedAbilityOnlyWhenEnabled(int level, int points, int speedLevel, string buttonText, int pointsLeft)
	{
		Project project = World.Create();
		WorldInfo worldInfo = project.FindSubsystem<SubsystemGameInfo>(true).WorldInfo;
		worldInfo.Level = level;
		worldInfo.Attribute = points;
		worldInfo.SpeedLevel = 1;
		LevelWidget panel = new LevelWidget(project.FindSubsystem<SubsystemPlayer>(true).ComponentPlayer);
		ButtonWidget speed = panel.Children.Find<ButtonWidget>("SpeedLevel", true);
		Touch.Pressed = speed;
		WidgetsManager.Update(panel);
		WidgetsManager.Update(panel);
		Assert.Equal(speedLevel, worldInfo.SpeedLevel);
		Assert.Equal(pointsLeft, worldInfo.Attribute);
		Assert.Equal(buttonText, speed.Text);
		// At level 9 the label reads Exp: 0/3240, which is level times 40 times level.
		Assert.Equal(string.Format("Lv.{0} , Exp: 0/{1} , Attribute:{2}", level, level * 40 * level, pointsLeft), panel.Children.Find<LabelWidget>("Level", true).Text);
		// At level 8, or with no points, the click spends nothing and Speed stays at level 1.
		Assert.Equal(level > 8 && pointsLeft > 0, speed.IsEnabled);
	}
}
