using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The city around the airports: building and street tiles loaded as the aircraft's sphere enters them, the terrain
// pieces, and the tile files (src/Resources/OSM, tile 193 near LFPG).
public class CityTests : GameTest {
	const string Buildings = "OSM/OSM-193.xml_00_10.bytes", NoRecords = "OSM/OSM-193.xml_10_30.bytes";

	static GameObject BuildingTile(string file) {
		return Object.FindObjectsOfType<BuildingColisor>().First(b => b.filename == file).gameObject;
	}

	static Transform[] Children(Transform t) { return t.Cast<Transform>().ToArray(); }

	// The flight, once BuildingCreator's sphere has found the aircraft.
	static SphereCollider Fly() {
		LoadFlight(AircraftInfo.C172, 0, 1);
		SphereCollider sphere = null;
		Scenes.RunUntil(() => (sphere = Object.FindObjectOfType<SphereCollider>()) != null, 3);
		Assert.Equal("AirplaneColisor", sphere.name);
		return sphere;
	}

	// What physics does when the sphere overlaps a tile's trigger: OnTriggerEnter to the tile.
	static void Enter(GameObject tile, Collider other) {
		tile.SendMessage("OnTriggerEnter", other);
		Host.Step();
	}

	[Fact]
	public void BuildingsRiseAsCubesWhenTheAircraftSphereEntersTheirTile() {
		SphereCollider sphere = Fly();
		Assert.Equal(225 * 5, Object.FindObjectsOfType<BuildingColisor>().Length);
		Assert.True(sphere.isTrigger);
		Assert.Equal(10000, sphere.radius);
		Plane.transform.position += new Vector3(800, 0, 0);
		Run(0.6f);
		Assert.Equal(Plane.transform.position, sphere.transform.position);

		GameObject tile = BuildingTile(Buildings);
		Assert.True(Vector3.Distance(new Vector3(3752.7f * 12.5f - 30023, 0, 3780.7f * 13.5f - 30301), tile.transform.position) < 0.01f);
		// Only the sphere starts the loading: the aircraft's own collider does not.
		Enter(tile, Plane.GetComponentInChildren<WheelCollider>());
		Assert.Equal(0, tile.transform.childCount);
		Enter(tile, sphere);
		Enter(tile, sphere);   // entering again builds nothing more
		Enter(BuildingTile(NoRecords), sphere);
		Assert.Equal(0, BuildingTile(NoRecords).transform.childCount);

		Transform container = Children(tile.transform).Single();
		Assert.Equal("Buildings: " + Buildings, container.name);
		// The first record (angle 30, at 100, 2, 200, size 10 x 20 x 10): widened 3x, raised 5x then doubled, jittered.
		Transform cube = Children(container).First();
		Assert.Equal(" " + Buildings + " a:20", cube.name);
		Assert.True(Vector3.Distance(tile.transform.position + new Vector3(100, 12, 200), cube.position) < 0.01f);
		Vector3 scale = cube.lossyScale;
		Assert.Equal(30, scale.x, 3);
		Assert.Equal(30, scale.z, 3);
		Assert.InRange(scale.y, 199.5f, 201.5f);
		Assert.Equal(330, cube.eulerAngles.y, 2);
		Assert.Contains(cube.GetComponent<MeshRenderer>().sharedMaterial, GameObject.Find("BuildingCreator").GetComponent<BuildingCreator>().listOfMaterials);
		Assert.Null(cube.GetComponent<BoxCollider>());
		Assert.True(cube.gameObject.isStatic);
		// The walls' texture repeats once per 25 m of height; the roof keeps it once.
		Vector2[] uv = cube.GetComponent<MeshFilter>().sharedMesh.uv;
		Assert.Equal(new Vector2(0.5f, -scale.y / 25), uv[0]);
		Assert.Equal(new Vector2(0, 1), uv[4]);
		NoErrors();
	}

	// The tile's records by height: kept; kept; too thin (height over footprint 0.01 or less); a side of 1 m; under 15 m³.
	[Theory]
	[InlineData(20f, true)]
	[InlineData(8f, true)]
	[InlineData(10f, false)]
	[InlineData(30f, false)]
	[InlineData(3f, false)]
	public void BuildingsTooThinOrTooSmallAreLeftOut(float height, bool made) {
		SphereCollider sphere = Fly();
		GameObject tile = BuildingTile(Buildings);
		Enter(tile, sphere);
		Transform container = Children(tile.transform).Single();
		Assert.Equal(made, Children(container).Any(c => c.name == " " + Buildings + " a:" + height));
	}

	[Fact]
	public void StreetsBecomeFlatStripsBetweenPointsAndAMinus999PointEndsARun() {
		SphereCollider sphere = Fly();
		GameObject tile = GameObject.Find("Streets-193");
		Enter(tile, sphere);

		Transform streets = Children(tile.transform).Single();
		Assert.Equal("streets: OSM/Streets-193.bytes", streets.name);
		// Points (0,0) (0,100) (100,100) | -999 | (-200,0) (-200,-50): no strip into or out of the break.
		Transform[] strips = Children(streets);
		Assert.Equal(new[] { "obj 0", "obj 1", "obj 4" }, strips.Select(s => s.name));
		Vector2[][] ends = { new[] { new Vector2(0, 0), new Vector2(0, 100) }, new[] { new Vector2(0, 100), new Vector2(100, 100) },
			new[] { new Vector2(-200, 0), new Vector2(-200, -50) } };
		for (int i = 0; i < strips.Length; i++) {
			Vector3[] v = strips[i].GetComponent<MeshFilter>().sharedMesh.vertices;
			Vector3 start = strips[i].TransformPoint(new Vector3(0, 0, 0)) - tile.transform.position;
			Vector3 end = strips[i].TransformPoint(new Vector3(0, v[0].y, 0)) - tile.transform.position;
			Assert.True(Vector3.Distance(new Vector3(ends[i][0].x, 0, ends[i][0].y), start) < 0.01f, strips[i].name + " starts at " + start);
			Assert.True(Vector3.Distance(new Vector3(ends[i][1].x, 0, ends[i][1].y), end) < 0.01f, strips[i].name + " ends at " + end);
			// Flat: the quad's face points up; 10 m wide.
			Assert.True(Vector3.Distance(Vector3.up, strips[i].rotation * Vector3.forward) < 0.001f);
			Assert.Equal(10, v[1].x - v[0].x, 3);
			Assert.Equal(GameObject.Find("StreetCreator").GetComponent<StreetCreator>().listOfMaterials, strips[i].GetComponent<MeshRenderer>().materials);
		}
		NoErrors();
	}

	[Fact]
	public void TerrainPiecesLoadOneEveryQuarterSecondInTheirPlaceholdersPlace() {
		LoadFlight(AircraftInfo.C172, 0, 1);
		GameObject terrains = GameObject.Find("Terrains");
		GameObject[] placeholders = terrains.GetComponent<TerrainStarter>().terrains;
		System.Func<int> loaded = () => Children(terrains.transform).Count(t => t.name.EndsWith("(Clone)"));
		Run(0.45f);
		Assert.Equal(0, loaded());
		Run(0.1f);
		Assert.Equal(1, loaded());
		Run(0.25f);
		Assert.Equal(2, loaded());
		Run(4);
		Assert.Equal(placeholders.Length, loaded());
		foreach (GameObject placeholder in placeholders) {
			Transform piece = terrains.transform.Find(placeholder.name + "(Clone)");
			Assert.Equal(placeholder.transform.localPosition, piece.localPosition);
			Assert.Equal(180, piece.eulerAngles.y, 2);
			Assert.NotNull(piece.GetComponent<Terrain>());
		}
		NoErrors();
	}

	// The editor tool: each tile's records get the height of the terrain piece named by their position ("3x0" here).
	[Fact]
	public void RemakeFileWithHeightsSavesEachRecordWithTheTerrainHeightUnderIt() {
		Terrain terrain = Scenes.Obj("Terrain_3x0", null).AddComponent<Terrain>();
		terrain.transform.position = new Vector3(15000, 0, 15000);
		terrain.terrainData = new TerrainData();
		Host.SetTerrainHeights(terrain.terrainData, new float[,] { { 0, 150 }, { 0, 150 } });
		BuildingCreator creator = Scenes.Obj("BuildingCreator", null).AddComponent<BuildingCreator>();
		creator.terrenos = new[] { terrain };

		creator.remakeFileWithHeights();

		Assert.Equal(new[] { "OSM-193.xml_00_10.bytes" }, Directory.GetFiles(persistent, "OSM-*").Select(Path.GetFileName));
		ArrayList records = new FileSerializableManager("OSM-193.xml_00_10.bytes").loadFile();
		Assert.Equal(5, records.Count);
		float tileX = 3752.7f * 12.5f - 30023;
		foreach (BuildingPersist b in records) {
			Assert.Equal(150 * (tileX + b.x - 15000) / 15000, b.y, 2);
		}
		Assert.Contains("Terminou", Host.Log);
	}

	[Fact]
	public void FileSerializableManagerSavesAndLoadsUnderThePersistentFolder() {
		ArrayList points = new ArrayList { new StreetPersist { x = 1, y = 2, z = 3 }, new StreetPersist { x = -999, z = -999 } };
		new FileSerializableManager("streets.bytes").saveFile(points);
		Assert.True(File.Exists(Path.Combine(persistent, "streets.bytes")));

		ArrayList loaded = new FileSerializableManager("streets.bytes").loadFile();
		Assert.Equal(new[] { 1f, -999f }, loaded.Cast<StreetPersist>().Select(p => p.x));
		Assert.Equal(3, ((StreetPersist)loaded[0]).z);
		Assert.Empty(new FileSerializableManager("missing.bytes").loadFile());
	}

	// From Resources: true only for a file that holds records.
	[Theory]
	[InlineData(Buildings, true, 5)]
	[InlineData(NoRecords, false, 0)]
	[InlineData("OSM/OSM-0.xml_00_10.bytes", false, 0)]
	public void ATileFileLoadsFromResourcesOnlyWithRecords(string file, bool loads, int records) {
		FileSerializableManager manager = new FileSerializableManager(file);
		Assert.Equal(loads, manager.loadFileFromResourses());
		Assert.Equal(records, manager.listOfData.Count);
	}
}
