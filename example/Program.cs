using System;
using System.Collections.Generic;
using System.Linq;
using EconomyAPI;
using Engine;
using Engine.Graphics;
using Engine.Input;
using Game;
using GameEntitySystem;
using TemplatesDatabase;

/// <summary>
/// The host game's part, done through its stand-in: blocks, a project with the mod's subsystems, a
/// small world, a player and a creature that digs.
/// </summary>
public static class World
{
	public static Project Create()
	{
		// Initialize replaces the whole table, so the resilience values below must be set after
		// it.
		BlocksManager.Initialize(API.getMyEnumerable());
		// Resilience 1 lets the creature dig dirt once its first budget point comes; the tests
		// expect contents 3, at 60, to stay.
		BlocksManager.Blocks[2].DigResilience = 1f;
		BlocksManager.Blocks[3].DigResilience = 60f;
		Type[] host = { typeof(SubsystemTerrain), typeof(SubsystemGameInfo), typeof(SubsystemPlayer), typeof(SubsystemEntityFactory), typeof(SubsystemSky), typeof(SubsystemGui), typeof(SubsystemAudio), typeof(SubsystemBodies), typeof(SubsystemPickables), typeof(SubsystemProjectiles) };
		// Every subsystem is created before any is loaded, so a behavior's Load finds
		// SubsystemTerrain wherever it sits in the list.
		Project project = GameManager.LoadProject(API.addMySubsystem(Templates(host)));
		// Three layers of dirt (contents 2) from y 0 to 2; the ground's top is at y 3.
		TerrainData terrain = project.FindSubsystem<SubsystemTerrain>(true).TerrainData;
		for (int x = -8; x < 8; x++)
		{
			for (int z = -8; z < 8; z++)
			{
				for (int y = 0; y < 3; y++)
				{
					terrain.SetCellValue(x, y, z, 2);
				}
			}
		}
		// Loading ComponentPlayer registers it in SubsystemPlayer, which is where Main finds it.
		Entity player = project.CreateEntity(Templates(typeof(ComponentBody), typeof(ComponentPlayer), typeof(ComponentMiner)));
		player.FindComponent<ComponentBody>(true).Position = new Vector3(1.5f, 3f, 0.5f);
		// Created last, so the tests reach it as project.Entities.Last().
		Entity creature = project.CreateEntity(Templates(typeof(ComponentBody), typeof(ComponentCreature), typeof(ComponentBreakBlock)));
		creature.FindComponent<ComponentBody>(true).Position = new Vector3(0.5f, 3f, 0.5f);
		return project;
	}

	/// <summary>
	/// Project resolves each Class by its full name, searching every loaded assembly.
	/// </summary>
	private static ValuesDictionary[] Templates(params Type[] classes)
	{
		return classes.Select(type => new ValuesDictionary { { "Class", type.FullName } }).ToArray();
	}
}

public static class Program
{
	public static void Main()
	{
		Project project = World.Create();
		TerrainData terrain = project.FindSubsystem<SubsystemTerrain>(true).TerrainData;
		ComponentPlayer player = project.FindSubsystem<SubsystemPlayer>(true).ComponentPlayer;

		Console.WriteLine("1. Blocks registered from the mod:");
		// Array.IndexOf matches by reference, so it gives each mod block its own table slot.
		foreach (Block block in BlocksManager.Blocks.Where(block => block.GetType().Assembly == typeof(API).Assembly))
		{
			ToolBlock tool = block as ToolBlock;
			Console.WriteLine("   {0} {1}{2}", Array.IndexOf(BlocksManager.Blocks, block), block.GetType().Name, tool == null ? "" : string.Format(" ({0}, handle slot {1}, head slot {2})", block.GetType().BaseType.Name, tool.HandleTextureSlot, tool.HeadTextureSlot));
		}

		Console.WriteLine("2. Model items drawn at size 0.5:");
		foreach (int index in new[] { BlueCrystalChunk.Index, LightningBall.Index })
		{
			// A fresh renderer for each item keeps Vertices[0] to that item's own draw.
			PrimitivesRenderer3D renderer = new PrimitivesRenderer3D();
			Matrix matrix = Matrix.CreateTranslation(0f, 0f, 0f);
			BlocksManager.Blocks[index].DrawBlock(renderer, index, 0.5f, ref matrix, new DrawBlockEnvironmentData());
			Console.WriteLine("   {0}: texture offset {1}, vertices {2}", BlocksManager.Blocks[index].GetType().Name, renderer.Vertices[0].TextureCoordinates, string.Join(" ", renderer.Vertices.Select(vertex => vertex.Position)));
		}

		Console.WriteLine("3. Home items used:");
		ComponentMiner miner = player.Entity.FindComponent<ComponentMiner>(true);
		miner.ActiveBlockValue = Home.Index;
		miner.ActiveBlockCount = 2;
		// The ray enters the ground's top at y 3, in cell (5, 2, 5); a hit uses up one of the two
		// items.
		bool placed = miner.Use(new Vector3(5.5f, 7.5f, 5.5f), new Vector3(0f, -1f, 0f));
		Console.WriteLine("   aimed down at the ground from (5.5, 7.5, 5.5): {0}, Home items left {1}", placed, miner.ActiveBlockCount);
		// Cells other than air and dirt in this window are what the house put there.
		for (int y = 2; y < 5; y++)
		{
			for (int x = 4; x < 7; x++)
			{
				for (int z = 4; z < 7; z++)
				{
					int contents = terrain.GetCellContents(x, y, z);
					if (contents != 0 && contents != 2)
					{
						Console.WriteLine("   cell ({0}, {1}, {2}) set to contents {3}", x, y, z, contents);
					}
				}
			}
		}
		foreach ((int Value, int Count, Vector3 Position) pickable in project.FindSubsystem<SubsystemPickables>(true).Pickables)
		{
			Console.WriteLine("   pickable added: {0} of contents {1} at {2}", pickable.Count, TerrainData.ExtractContents(pickable.Value), pickable.Position);
		}
		// Nothing lies above within reach, so no cell is hit and no item is used.
		placed = miner.Use(new Vector3(5.5f, 7.5f, 5.5f), new Vector3(0f, 1f, 0f));
		Console.WriteLine("   aimed up at the sky: {0}, Home items left {1}", placed, miner.ActiveBlockCount);

		Console.WriteLine("4. Balls thrown down from (3.5, 7.5, 3.5):");
		// The list is read by reference and never cleared, so each printed line lists every strike
		// so far.
		List<Vector3> strikes = project.FindSubsystem<SubsystemSky>(true).LightningStrikes;
		foreach (int index in new[] { TransferBall.Index, LightningBall.Index })
		{
			// The ball enters cell y 2 after 4.5 blocks, landing at (3.5, 3, 3.5).
			project.FindSubsystem<SubsystemProjectiles>(true).FireProjectile(index, new Vector3(3.5f, 7.5f, 3.5f), new Vector3(0f, -8f, 0f));
			Console.WriteLine("   {0}: lightning strikes: {1}", BlocksManager.Blocks[index].GetType().Name, strikes.Count == 0 ? "none" : string.Join(" ", strikes));
		}

		Console.WriteLine("5. A creature at (0.5, 3, 0.5) beside the player at (1.5, 3, 0.5), after 300 frames:");
		for (int frame = 0; frame < 300; frame++)
		{
			GameManager.Update(1f / 60f);
		}
		for (int y = 0; y < 3; y++)
		{
			for (int x = -1; x <= 1; x++)
			{
				for (int z = -1; z <= 1; z++)
				{
					if (terrain.GetCellContents(x, y, z) == 0)
					{
						Console.WriteLine("   cell ({0}, {1}, {2}) dug", x, y, z);
					}
				}
			}
		}

		Console.WriteLine("6. Level panel at player level 9 with 2 points, Speed clicked:");
		WorldInfo worldInfo = project.FindSubsystem<SubsystemGameInfo>(true).WorldInfo;
		worldInfo.Level = 9;
		worldInfo.Attribute = 2;
		LevelWidget panel = new LevelWidget(player);
		// IsClicked holds only while the button is enabled, and the press lasts one frame, since
		// WidgetsManager.Update clears it.
		Touch.Pressed = panel.Children.Find<ButtonWidget>("SpeedLevel", true);
		// The panel writes its label before it reads the click, so the second frame shows the point spent.
		WidgetsManager.Update(panel);
		WidgetsManager.Update(panel);
		Console.WriteLine("   {0}", panel.Children.Find<LabelWidget>("Level", true).Text);
		foreach (ButtonWidget button in panel.Children.OfType<ButtonWidget>())
		{
			Console.WriteLine("   {0}{1}", button.Text, button.IsEnabled ? "" : " (disabled)");
		}
	}
}
