// The level selects: scene 3, "LevelSelect" (uGUI, LevelSelectNew), and a scene each for the older
// selects: "OldLevelSelect" (uGUI, one LevelSelect per room), "FullLevelSelect" (room and night
// tiles tapped through the camera), "LevelSelection" and "RoomSelection" (IMGUI), and
// "LevelSelectBackToMenu" (its IMGUI back button).
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class LevelSelectScenes
	{
		/// <summary>
		/// The four rooms in order; both older selects take neighbours, the last room and grid
		/// positions from this order.
		/// </summary>
		static readonly string[] roomNames = { "Bedroom", "LivingRoom", "Kitchen", "Basement" };

		[Scene("LevelSelect")]
		static void BuildNew(string sceneName)
		{
			Canvas canvas = Kit.Canvas("Level Select Canvas");
			Transform c = canvas.transform;
			LevelSelectNew select = canvas.gameObject.Add<LevelSelectNew>();
			select.spriteArray = new[] { Kit.Sprite("Empty Star"), Kit.Sprite("Full Star") };
			// These texts start empty.
			foreach (string name in new[] { "Coin Count", "Star Text", "Boss Name Text", "Boss Text", "Room Name", "Level Number" })
				Kit.Text(c, name);
			foreach (string round in new[] { "1", "2", "3", "Tutorial" })
			{
				// Rounds 1 to 3 are labelled "Night n"; the tutorial keeps its own name; each
				// round gets three star images.
				Kit.Text(c, "Round " + round, round == "Tutorial" ? "Tutorial" : "Night " + round);
				for (int star = 1; star <= 3; star++)
					Kit.Image(c, "Round " + round + " Star " + star);
			}
			Kit.Button(c, "Play Button Tutorial", "Play!", b => select.LoadTutorial());
			// The night play buttons get an empty label, so each still has a Text child.
			Kit.Button(c, "Play Button 1", "", b => select.LoadNight1());
			Kit.Button(c, "Play Button 2", "", b => select.LoadNight2());
			Kit.Button(c, "Play Button 3", "", b => select.LoadNight3());
			for (int i = 0; i < 7; i++)
			{
				// Copying i gives each lambda its own room index; capturing i itself would hand
				// every button the final value, 7.
				int room = i;
				Kit.Button(c, "Room " + room, null, b => select.UpdateLevelCanvas(room));
			}
			Kit.Button(c, "Menu", "Menu", b => select.LoadMenu());
			Kit.Button(c, "Store", "Store", b => select.LoadStore());
		}

		[Scene("OldLevelSelect")]
		static void BuildOld(string sceneName)
		{
			Transform c = Kit.Canvas("Level Select Canvas").transform;
			// Night n's tile with s stars is sprite 4(n-1)+s; the tutorial's is 12+s.
			Sprite[] sprites = new Sprite[16];
			// Night 2 with 3 stars lands at index 1*4+3 = 7, and the tutorial with 0 stars at 12.
			for (int s = 0; s < 4; s++)
			{
				for (int n = 0; n < 3; n++)
					sprites[n * 4 + s] = Kit.Sprite("Night " + (n + 1) + " " + s + " Stars");
				sprites[12 + s] = Kit.Sprite("Tutorial " + s + " Stars");
			}
			// Only the first room's select gets the tutorial button, and the Menu button at the
			// end goes through that same select.
			LevelSelect first = null;
			for (int r = 0; r < roomNames.Length; r++)
			{
				string room = roomNames[r];
				LevelSelect select = Kit.Obj(room, c).Add<LevelSelect>();
				select.roomName = room;
				// The first and last rooms get an empty string for the neighbour they lack.
				select.previousRoomName = r > 0 ? roomNames[r - 1] : "";
				select.nextRoomName = r < roomNames.Length - 1 ? roomNames[r + 1] : "";
				select.isLastRoom = r == roomNames.Length - 1;
				select.spriteArray = sprites;
				if (first == null)
				{
					first = select;
					Kit.Button(select.transform, "Tutorial Button", "Tutorial", b => select.LoadTutorial());
				}
				for (int n = 1; n <= 3; n++)
				{
					// Copied so each button's lambda keeps its own night number.
					int night = n;
					Button button = Kit.Button(select.transform, room + " Night " + n, "Night " + n, b =>
					{
						if (night == 1) select.LoadNight1();
						else if (night == 2) select.LoadNight2();
						else select.LoadNight3();
					});
					// Each night button gets a "Lock" image as its child.
					Kit.Image(button.transform, room + " Night " + n + " Lock", Kit.Sprite("Lock"));
				}
			}
			Kit.Button(c, "Menu", "Menu", b => first.LoadMenu());
		}

		[Scene("FullLevelSelect")]
		static void BuildFull(string sceneName)
		{
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);
			// A night's tile without stars is icon n (the tutorial is night 0); with s stars, 3n+3+s.
			string[] nights = { "Tutorial", "Night 1", "Night 2", "Night 3" };
			// For Night 2 (n = 2), the starless tile is icon 2, and with 3 stars it is 3*2+3+3 =
			// 12; indices run from 0 to 15 with none shared.
			Texture[] icons = new Texture[16];
			for (int n = 0; n < 4; n++)
			{
				icons[n] = Kit.Texture(nights[n]);
				for (int s = 1; s <= 3; s++)
					icons[3 * n + 3 + s] = Kit.Texture(nights[n] + " " + s + (s == 1 ? " Star" : " Stars"));
			}
			GameObject lockIcon = Kit.Prefab("Lock Icon", go =>
				go.Add<Renderer>().sharedMaterial = new Material(Shader.Find("Sprites/Default")) { mainTexture = Kit.Texture("Lock") });
			GameObject text = Kit.Prefab("Room Text", go => go.Add<TextMesh>());
			GameObject tile = Kit.Prefab("Night Tile", go =>
			{
				go.Add<Renderer>();
				go.Add<BoxCollider>();
				// Every night tile shares this one icons array.
				go.Add<NightSelect>().nightIcons = icons;
			});
			GameObject roomTile = Kit.Prefab("Room Tile", go =>
			{
				go.Add<Renderer>();
				RoomSelect room = go.Add<RoomSelect>();
				room.textPrefab = text;
				room.newNightSelectPrefab = tile;
			});

			FullLevelSelect select = Kit.Obj("RoomSelections").Add<FullLevelSelect>();
			select.roomObject = roomTile;
			select.lockIcon = lockIcon;
			select.textFont = Kit.Font("Level Select");
			select.roomSize = 4f;
			select.rooms = new Room[roomNames.Length];
			for (int r = 0; r < roomNames.Length; r++)
				select.rooms[r] = new Room
				{
					roomName = roomNames[r],
					nightNames = r == 0 ? new[] { "Tutorial", "Night1", "Night2", "Night3" } : new[] { "1", "2", "3" },
					background = Kit.Texture(roomNames[r] + " Background"),
					position = new Vector3(r % 2 == 0 ? -4f : 4f, r < 2 ? 2f : -2.5f, 0f)
				};
		}

		[Scene("LevelSelection")]
		static void BuildSelection(string sceneName)
		{
			Kit.Obj("Level Selection").Add<LevelSelection>().terrorskin = Kit.Skin("Terror");
		}

		[Scene("RoomSelection")]
		static void BuildRoomSelection(string sceneName)
		{
			// NightSelection starts first: it finds "Room Selection" before RoomSelection's Start
			// hides "Night Selection" until a room is chosen.
			NightSelection nights = Kit.Obj("Night Selection").Add<NightSelection>();
			RoomSelection rooms = Kit.Obj("Room Selection").Add<RoomSelection>();
			// Both scripts share the same skin and lock and unlock textures; only NightSelection
			// gets the next and previous arrows.
			nights.terrorskin = rooms.terrorskin = Kit.Skin("Terror");
			nights.lockIcon = rooms.lockIcon = Kit.Texture("Lock");
			nights.unlockIcon = rooms.unlockIcon = Kit.Texture("Unlock");
			nights.nextIcon = Kit.Texture("Next");
			nights.previousIcon = Kit.Texture("Previous");
			// Six full-size previews, "CaseyRoomNight1" to "CaseyRoomNight6", each centred on its
			// anchor by an 800 by 600 inset.
			for (int n = 1; n <= 6; n++)
			{
				GUITexture preview = Kit.Obj("CaseyRoomNight" + n).Add<GUITexture>();
				preview.texture = Kit.Texture("Casey's Room Night " + n);
				preview.pixelInset = new Rect(-400, -300, 800, 600);
			}
		}

		[Scene("LevelSelectBackToMenu")]
		static void BuildBackToMenu(string sceneName)
		{
			Kit.Obj("Back To Menu").Add<LevelSelectBackToMenu>().terrorSkin = Kit.Skin("Terror");
		}
	}
}
