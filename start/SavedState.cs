using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

namespace GameStart
{
	/// <summary>
	/// What the scenes saved that the code alone tells, read from the game's compiled code (so each
	/// use names exactly its field):
	/// - objects saved hidden: an object the code shows itself waits hidden until then: a field's
	///   object (field.SetActive(true), field.gameObject.SetActive(true), also an element of an array
	///   or list field), or an object whose own component shows itself (gameObject.SetActive(true));
	/// - groups: an object the code reaches through its transform.parent (or parent.parent) sits in
	///   as many group objects of its own ("[name]", "[[name]]"), the elements of an array in one
	///   group together, so that hiding a group hides that object and not the one holding the field;
	/// - the length of an inspector array: enough for every element the code reaches, by a constant
	///   index (btnTicket[10]) or in a loop with a constant bound (for i &lt; 4: checkItems[i]); an
	///   array reached only through other indices gets ARRAY_LENGTH elements; a list of objects read
	///   at a constant index (slots[0]) gets enough elements for it;
	/// - components: an object whose animation, renderer or audio the code reaches (field.animation,
	///   this.renderer) has that component (Animation, MeshRenderer, AudioSource), and so has one
	///   whose component the code takes and uses at once (field.GetComponent&lt;T&gt;().member; with
	///   GetComponentInChildren the component sits on a child and the object was saved active);
	/// - bodies: a field object (FieldObject) holds the BoxColliders it reads as its collision
	///   bodies, one for every body index the code selects (SetBodyIndex(6): seven), each the size of
	///   its sprite's frame, centred on the object (the scene's own sizes and offsets are not known);
	/// - named children: a child the code finds by a fixed name (field.transform.FindChild("x"),
	///   or transform.parent.Find("x") for a sibling) exists below that object (or its parent).
	/// Below them, tables of what the scene saved that the code does not tell (lengths, names,
	/// first-only arrays, own-object fields, objects saved shown).
	/// </summary>
	public static class SavedState
	{
		public const int ARRAY_LENGTH = 10;

		static HashSet<FieldInfo> shownByCode;
		// Objects the code searches with GetComponentInChildren (and what for): the component sits on
		// a child; the object was saved active (the search finds only active ones), even where the
		// code shows it itself.
		static Dictionary<MemberInfo, HashSet<Type>> searched;
		static HashSet<Type> showingThemselves;
		static Dictionary<FieldInfo, int> arrayLengths;
		// Fields the code fills with an array of a fixed size (new T[3]); the arrays each loop without
		// a constant bound indexes (with the index's offset: arr[i + 3] is 3), and the array whose
		// Length bounds it (i < F.Length), if any.
		static Dictionary<FieldInfo, int> madeLengths;
		static List<KeyValuePair<FieldInfo, List<KeyValuePair<FieldInfo, int>>>> lengthLoops;
		// Objects the code reaches through transform.parent (or parent.parent): they sit in that
		// many groups of their own; a group the code shows waits hidden too.
		static Dictionary<MemberInfo, int> groupDepth;
		static HashSet<KeyValuePair<MemberInfo, int>> shownGroups;
		// Fields and classes whose object's .animation (.renderer, .audio) the code reads.
		static Dictionary<MemberInfo, HashSet<Type>> shortcuts;
		static Dictionary<string, Type> shortcutTypes = new Dictionary<string, Type>
		{
			{ "get_animation", typeof(Animation) },
			{ "get_renderer", typeof(MeshRenderer) },
			{ "get_audio", typeof(AudioSource) },
		};
		// Fields and classes whose object's child the code finds by a fixed name.
		static Dictionary<MemberInfo, HashSet<string>> namedChildren;
		// The highest body index the code selects with a constant.
		static int bodyIndexMax;


		static Dictionary<short, OpCode> opCodes = typeof(OpCodes)
			.GetFields(BindingFlags.Public | BindingFlags.Static)
			.Select(f => (OpCode)f.GetValue(null))
			.ToDictionary(o => o.Value);

		struct Instruction
		{
			public OpCode code;
			public int operand;
		}

		static Assembly game { get { return typeof(Main).Assembly; } }

		// Lengths the scene saved where the code bounds an array only by its own Length (class.field):
		// the adventure ready panel's rank rows are the TOP50 row and the six grades (TextDatas.SHOES_GRADE),
		// one per reward tier (always seven, LormevexOrgServer.Stage.cs).
		static Dictionary<string, int> savedLengths = new Dictionary<string, int>
		{
			{ "UIAdventureReadyPanel.lblRankName", 7 },
			{ "UIAdventureReadyPanel.lblRankBND", 7 },
			{ "UIAdventureReadyPanel.lblRankChest", 7 },
			{ "UIAdventureReadyPanel.lblRankChestCnt", 7 },
			{ "UIAdventureReadyPanel.spRankChest", 7 },
			// the stage item slots: always four (LormevexOrgServer.itemParsing, PlayerInfo.boughtSItems)
			{ "UIAdventureReadyItem.checkItems", 4 },
			{ "UIAdventureReadyItem.backPanels", 4 },
			{ "UIAdventureReadyItem.spGoldPrices", 4 },
			{ "UIAdventureReadyItem.spMoneyPrices", 4 },
			{ "UIAdventureReadyItem.lblPrices", 4 },
			// the clans item slots: the four run items and the paid ticket, slot 4 (Shop.itemPriceList)
			{ "UIPopupClansReadyItem.checkItems", 5 },
			{ "UIPopupClansReadyItem.backPanels", 5 },
			{ "UIPopupClansReadyItem.spGoldPrices", 5 },
			{ "UIPopupClansReadyItem.spMoneyPrices", 5 },
			{ "UIPopupClansReadyItem.lblPrices", 5 },
			// the clans' teams ("1" to "3") and the team choice (three teams and random joining)
			{ "UIPopupClansReady.sliderClans", 3 },
			{ "UIPopupClansReady.lblClansScore", 3 },
			{ "UIPopupClansReady.lblClansRank", 3 },
			{ "UIPopupClansReady.btnsTop50", 3 },
			{ "UIPopupClansSelect.ButtonSelect", 4 },
			// the clans' grade bands (SCR_BND_0 to 5, sprites btn_csg_07 to 01)
			{ "UIPopupClansReady.lblGradeScores", 6 },
			{ "UIPopupClansReady.lblGradeRewards", 6 },
			// the difficulty rows: three levels (stageLevelInfo)
			{ "UIAdventureDifficult.items", 3 },
			// the pet list's grades (setSpriteCheckGrade: eight)
			{ "UIPopupChangePet.cbxTypes", 8 },
			// the pets' trails, filled as they load, and the places they load into: Main.SetStartPet
			// plays them by number, 0 to 36
			{ "PetBase.particleTails", 37 },
			{ "PetBase.TranTails", 37 },
		};

		// The names the scene gave an array's elements where the code reads a number or a letter from
		// the name (obj.name.Substring(n)): {0} is the element's index, {1} the index + 1, {2} the
		// index-th letter after the '|'.
		static Dictionary<string, string> savedNames = new Dictionary<string, string>
		{
			// the relic info's bless places (UIPopupRelicInfo.OnBtnBless: the place from 1, after 9 characters)
			{ "UIPopupRelicInfo.btnMagic", "btnMagic_{1}" },
			{ "UIAdventureReadyItem.checkItems", "checkBox{0}" },
			{ "UIPopupClansReadyItem.checkItems", "checkBox{0}" },
			// the clans' top-10 buttons, one a team, by team id (1 to 3)
			{ "UIPopupClansReady.btnsTop50", "btnCampTop_{1}" },
			// the three teams and random joining (CLANS_NAMES 1 to 4)
			{ "UIPopupClansSelect.ButtonSelect", "btn{0}" },
			// the pet list's grade tabs (OnCbxTypes reads the grade from the last letter, in the
			// order of setSpriteCheckGrade)
			{ "UIPopupChangePet.cbxTypes", "cbxTypes{2}|MPLSRUXT" },
		};

		// Arrays of which the scene holds the first element only: the code makes the others from it
		// (UIAdventureDifficult.Awake clones its rows when items[1] is still empty).
		static HashSet<string> savedFirstOnly = new HashSet<string> { "UIAdventureDifficult.items" };

		// Fields that name a component on their holder's own object (the ride slot is its own
		// button: the code reads the slot from the tapped button's object; the ride list's slot is
		// its own select button: the menu guide hands a tap on the slot to the slot's object).
		static HashSet<string> savedSelf = new HashSet<string> { "RideSlot.btn", "VehicleSlot.btnSelect" };

		// Objects the scene saved shown although the code shows them too (class.field).
		static HashSet<string> savedShown = new HashSet<string>
		{
			// hidden and shown again only around the ten-card reveal; the one-card result needs them
			"UISystemPopup.btnclosePopup",
			"UISystemPopup.btngoChar",
			// hidden and shown again only around the chests; the rune stone result (Open) needs it
			"UIPopupFindRuneStone_Result.btnClose",
			// a relic slot shows itself when given an owned relic (SetData); these also show a book
			// entry or a preview, which leaves the slot as it is
			"UIPopupRelicInfo.runeStone",
			"UIPopupMagicWeaponEnchant.reviewResultSlot",
			"UIPopupAncientEnchant.reviewResultSlot",
		};

		/// <summary>The length a null inspector array (or empty list) of the game gets (the engine's hook).</summary>
		public static int ArrayLength(FieldInfo field)
		{
			Read();
			int length;
			if (savedLengths.TryGetValue(field.DeclaringType.Name + "." + field.Name, out length))
				return length;
			return arrayLengths.TryGetValue(field, out length) ? length : 0;
		}

		/// <summary>Hides, below every component of the scene, the objects the code shows itself.</summary>
		public static void Arrange()
		{
			Read();
			List<GameObject> objects = Engine.allObjects().ToList();
			const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (KeyValuePair<Component, Type> held in GameClasses(objects))
			{
				Component c = held.Key;
				Type t = held.Value;
				int depth;
				if (groupDepth.TryGetValue(t, out depth) && c.transform.parent != null)
					Group(new[] { c.gameObject }, c.gameObject.name, depth, t);
				foreach (FieldInfo f in t.GetFields(declared))
					if (groupDepth.TryGetValue(f, out depth))
						Group(Below(f.GetValue(c), c.gameObject).ToArray(), f.Name, depth, f);
			}
			foreach (KeyValuePair<Component, Type> held in GameClasses(objects))
			{
				Component c = held.Key;
				Type t = held.Value;
				GameObject go = c.gameObject;
				if (showingThemselves.Contains(t) && go.transform.parent != null)
					go.SetActive(false);
				if (shortcuts.ContainsKey(t) || namedChildren.ContainsKey(t))
					Hold(go, t);
				foreach (FieldInfo f in t.GetFields(declared))
				{
					if (shownByCode.Contains(f) && !searched.ContainsKey(f))
						foreach (GameObject shown in Below(f.GetValue(c), go))
							shown.SetActive(false);
					if (shortcuts.ContainsKey(f) || namedChildren.ContainsKey(f))
						foreach (GameObject below in Below(f.GetValue(c), go))
							Hold(below, f);
					Elements(f.GetValue(c) as Array, t.Name + "." + f.Name);
					Self(c, f, t.Name + "." + f.Name);
				}
			}
			foreach (KeyValuePair<Component, Type> held in GameClasses(objects))
				foreach (FieldInfo f in held.Value.GetFields(declared))
					if (savedShown.Contains(held.Value.Name + "." + f.Name))
						foreach (GameObject shown in Below(f.GetValue(held.Key), held.Key.gameObject))
							shown.SetActive(true);
			foreach (GameObject go in objects)
				if (go.GetComponent<FieldObject>() != null && go.GetComponent<BoxCollider>() == null)
				{
					tk2dSprite sprite = go.GetComponent<FieldObject>().ani;
					Vector3 frame = sprite != null ? sprite.GetBounds().size : new Vector3(64f, 64f, 0f);
					for (int index = 0; index <= bodyIndexMax; index++)
						go.AddComponent<BoxCollider>().size = new Vector3(frame.x, frame.y, 1f);
				}
		}

		/// <summary>Each game class of each component of the objects (the component's own class, then
		/// its bases), with the component.</summary>
		static IEnumerable<KeyValuePair<Component, Type>> GameClasses(List<GameObject> objects)
		{
			foreach (GameObject go in objects)
				foreach (Component c in go.GetComponents<Component>())
					for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType)
						yield return new KeyValuePair<Component, Type>(c, t);
		}

		/// <summary>What an object reached through a field (or a component's own object) holds in the
		/// scene: the components the code reaches by shortcut, the children it finds by name.</summary>
		static void Hold(GameObject go, MemberInfo from)
		{
			HashSet<Type> types, inChildren;
			searched.TryGetValue(from, out inChildren);
			if (shortcuts.TryGetValue(from, out types))
				foreach (Type type in types)
					if (inChildren != null && inChildren.Contains(type))
					{
						if (go.GetComponent(type) == null && go.transform.Find(type.Name) == null)
						{
							GameObject child = new GameObject(type.Name);
							child.transform.SetParent(go.transform, false);
							child.AddComponent(type);
						}
					}
					else if (go.GetComponent(type.BaseType == typeof(Renderer) ? typeof(Renderer) : type) == null)
						go.AddComponent(type);
			HashSet<string> names;
			if (namedChildren.TryGetValue(from, out names))
				foreach (string path in names)
				{
					Transform parent = go.transform;
					string name = path;
					while (name.StartsWith("../") && parent != null)
					{
						parent = parent.parent;
						name = name.Substring(3);
					}
					if (parent != null && parent.Find(name) == null)
						new GameObject(name).transform.SetParent(parent, false);
				}
		}

		/// <summary>A field that names a component on its holder's own object (savedSelf).</summary>
		static void Self(Component holder, FieldInfo f, string field)
		{
			if (!savedSelf.Contains(field))
				return;
			Component made = f.GetValue(holder) as Component;
			Component own = holder.GetComponent(f.FieldType) ?? holder.gameObject.AddComponent(f.FieldType);
			f.SetValue(holder, own);
			if (made != null && made.gameObject != holder.gameObject)
				UnityEngine.Object.DestroyImmediate(made.gameObject);
		}

		/// <summary>An array's elements as the scene saved them: their names, or only the first.</summary>
		static void Elements(Array array, string field)
		{
			string name;
			if (array == null || array.Length == 0 || !(array.GetValue(0) is Component))
				return;
			if (savedNames.TryGetValue(field, out name))
				for (int i = 0; i < array.Length; i++)
				{
					string[] parts = name.Split('|');
					((Component)array.GetValue(i)).gameObject.name = string.Format(parts[0], i, i + 1, parts.Length > 1 ? parts[1].Substring(i, 1) : null);
				}
			if (savedFirstOnly.Contains(field))
				for (int i = 1; i < array.Length; i++)
				{
					UnityEngine.Object.DestroyImmediate(((Component)array.GetValue(i)).gameObject);
					array.SetValue(null, i);
				}
		}

		/// <summary>The objects a field's value names (an object, or each element) that lie below the
		/// holder, i.e. were made for its fields; never the holder or a scene root.</summary>
		static IEnumerable<GameObject> Below(object value, GameObject holder)
		{
			if (value is System.Collections.IEnumerable && !(value is string))
			{
				foreach (object item in (System.Collections.IEnumerable)value)
					foreach (GameObject go in Below(item, holder))
						yield return go;
				yield break;
			}
			GameObject found = value as GameObject ?? (value is Component ? ((Component)value).gameObject : null);
			if (found != null && found != holder && found.transform.IsChildOf(holder.transform))
				yield return found;
		}

		/// <summary>Puts the objects into depth groups of their own, in their parent's place; a group
		/// the code shows is hidden until then.</summary>
		static void Group(GameObject[] members, string name, int depth, MemberInfo member)
		{
			if (members.Length == 0 || members[0].transform.parent == null || members[0].transform.parent.name == "[" + name + "]")
				return;
			Transform parent = members[0].transform.parent;
			for (int level = depth; level >= 1; level--)
			{
				GameObject group = new GameObject(new string('[', level) + name + new string(']', level));
				group.transform.SetParent(parent, false);
				if (shownGroups.Contains(new KeyValuePair<MemberInfo, int>(member, level)))
					group.SetActive(false);
				parent = group.transform;
			}
			foreach (GameObject go in members)
				go.transform.SetParent(parent, false);
		}

		static void Read()
		{
			if (shownByCode != null)
				return;
			shownByCode = new HashSet<FieldInfo>();
			searched = new Dictionary<MemberInfo, HashSet<Type>>();
			showingThemselves = new HashSet<Type>();
			groupDepth = new Dictionary<MemberInfo, int>();
			shownGroups = new HashSet<KeyValuePair<MemberInfo, int>>();
			arrayLengths = new Dictionary<FieldInfo, int>();
			madeLengths = new Dictionary<FieldInfo, int>();
			lengthLoops = new List<KeyValuePair<FieldInfo, List<KeyValuePair<FieldInfo, int>>>>();
			shortcuts = new Dictionary<MemberInfo, HashSet<Type>>();
			namedChildren = new Dictionary<MemberInfo, HashSet<string>>();
			bodyIndexMax = 0;
			aliases = new Dictionary<FieldInfo, FieldInfo>();
			copies = new Dictionary<FieldInfo, FieldInfo>();
			Type[] types;
			try
			{
				types = game.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types.Where(t => t != null).ToArray();
			}
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (Type type in types)
				foreach (MethodBase method in type.GetMethods(all).Cast<MethodBase>().Concat(type.GetConstructors(all)))
					Read(method);
			// An array a loop indexes along with an array of a fixed size is that long (in all its
			// loops); the others a loop without a bound reaches get ARRAY_LENGTH.
			Dictionary<FieldInfo, int> tied = new Dictionary<FieldInfo, int>();
			foreach (KeyValuePair<FieldInfo, List<KeyValuePair<FieldInfo, int>>> loop in lengthLoops)
			{
				int made, bound = 0;
				if (loop.Key != null && madeLengths.TryGetValue(loop.Key, out made))
					bound = made;
				foreach (KeyValuePair<FieldInfo, int> indexed in loop.Value)
					if (madeLengths.TryGetValue(indexed.Key, out made))
						bound = Math.Max(bound, made - indexed.Value);
				if (bound > 0)
					foreach (KeyValuePair<FieldInfo, int> indexed in loop.Value)
						tied[indexed.Key] = Math.Max(bound + indexed.Value, tied.ContainsKey(indexed.Key) ? tied[indexed.Key] : 0);
			}
			foreach (KeyValuePair<FieldInfo, List<KeyValuePair<FieldInfo, int>>> loop in lengthLoops)
				foreach (KeyValuePair<FieldInfo, int> indexed in loop.Value)
					Grow(indexed.Key, tied.ContainsKey(indexed.Key) ? tied[indexed.Key] : ARRAY_LENGTH);
			// What the code reaches through a field that only keeps another field's transform was
			// reached through that field.
			foreach (KeyValuePair<FieldInfo, FieldInfo> alias in aliases)
			{
				int depth;
				if (groupDepth.TryGetValue(alias.Key, out depth))
				{
					int known;
					if (!groupDepth.TryGetValue(alias.Value, out known) || known < depth)
						groupDepth[alias.Value] = depth;
				}
				foreach (KeyValuePair<MemberInfo, int> shown in shownGroups.Where(g => g.Key == alias.Key).ToList())
					shownGroups.Add(new KeyValuePair<MemberInfo, int>(alias.Value, shown.Value));
			}
			// The engine's parts the code takes from a copy of a prefab (its particle system), the
			// prefab holds.
			foreach (KeyValuePair<FieldInfo, FieldInfo> copy in copies)
			{
				Merge(shortcuts, copy.Key, copy.Value);
				Merge(searched, copy.Key, copy.Value);
			}
		}

		static void Merge(Dictionary<MemberInfo, HashSet<Type>> known, MemberInfo from, MemberInfo to)
		{
			if (!known.ContainsKey(from) || from == to)
				return;
			if (!known.ContainsKey(to))
				known[to] = new HashSet<Type>();
			known[to].UnionWith(known[from].Where(t => t.Assembly != game));
		}

		// Private fields set to an inspector field's transform or object (tranX = x.transform).
		static Dictionary<FieldInfo, FieldInfo> aliases;
		// Fields set to a copy of a prefab field (goX = (GameObject)Instantiate(mgr.PrefabX)).
		static Dictionary<FieldInfo, FieldInfo> copies;

		static void Read(MethodBase method)
		{
			List<Instruction> code = Decode(method);
			MethodInfo setActive = typeof(GameObject).GetMethod("SetActive");
			Dictionary<int, List<KeyValuePair<FieldInfo, int>>> indexOf = new Dictionary<int, List<KeyValuePair<FieldInfo, int>>>();
			for (int i = 0; i < code.Count; i++)
			{
				if (IsCall(code[i]) && i >= 2 && code[i - 1].code == OpCodes.Ldc_I4_1 && Member(method, code[i].operand) as MethodInfo == setActive)
					Shown(method, code, i - 2);
				Type shortcut;
				if (IsCall(code[i]) && (shortcutTypes.TryGetValue(Name(method, code[i]) ?? "", out shortcut) || Taken(method, code, i, out shortcut)))
				{
					MemberInfo from = Source(method, code, code[i - 1].code == OpCodes.Ldstr ? i - 2 : i - 1);
					if (from != null)
					{
						if (!shortcuts.ContainsKey(from))
							shortcuts[from] = new HashSet<Type>();
						shortcuts[from].Add(shortcut);
						if (Name(method, code[i]) == "GetComponentInChildren")
						{
							if (!searched.ContainsKey(from))
								searched[from] = new HashSet<Type>();
							searched[from].Add(shortcut);
						}
					}
				}
				if (IsCall(code[i]) && (Name(method, code[i]) == "FindChild" || Name(method, code[i]) == "Find"))
					Found(method, code, i);
				int index;
				if (IsCall(code[i]) && Name(method, code[i]) == "SetBodyIndex" && i >= 1 && Constant(code[i - 1], out index))
					bodyIndexMax = Math.Max(bodyIndexMax, index);
				if (code[i].code == OpCodes.Stfld && i >= 2 && code[i - 2].code == OpCodes.Ldfld && (Name(method, code[i - 1]) == "get_transform" || Name(method, code[i - 1]) == "get_gameObject"))
				{
					FieldInfo to = Field(method, code[i].operand);
					FieldInfo from = Field(method, code[i - 2].operand);
					if (to != null && from != null && !to.IsPublic && !to.IsDefined(typeof(SerializeField), false))
						aliases[to] = from;
				}
				int cast = i >= 1 && code[i - 1].code == OpCodes.Castclass ? 1 : 0;
				if (code[i].code == OpCodes.Stfld && i >= 2 + cast && Name(method, code[i - 1 - cast]) == "Instantiate" && code[i - 2 - cast].code == OpCodes.Ldfld)
				{
					FieldInfo to = Field(method, code[i].operand);
					FieldInfo from = Field(method, code[i - 2 - cast].operand);
					if (to != null && from != null)
						copies[to] = from;
				}
				if (IsCall(code[i]) && Name(method, code[i]) == "get_parent" && (i + 1 >= code.Count || Name(method, code[i + 1]) != "get_parent"))
					Parent(method, code, i);
				int size;
				if (code[i].code == OpCodes.Newarr && i > 0 && Constant(code[i - 1], out size))
					for (int k = i + 1; k < code.Count && code[k].code != OpCodes.Newarr && !code[k].code.Name.StartsWith("stloc"); k++)
						if (code[k].code == OpCodes.Stfld || code[k].code == OpCodes.Stsfld)
						{
							FieldInfo made = Field(method, code[k].operand);
							if (made != null)
								madeLengths[made] = size;
							break;
						}
				if (code[i].code != OpCodes.Ldfld || i + 1 >= code.Count)
					continue;
				FieldInfo f = Field(method, code[i].operand);
				int constant;
				int local;
				// A list of objects read at a constant index (slots[0]): the scene gave it that many.
				if (f != null && f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && i + 2 < code.Count
					&& Constant(code[i + 1], out constant) && Name(method, code[i + 2]) == "get_Item")
					Grow(f, constant + 1);
				if (f == null || !f.FieldType.IsArray)
					continue;
				if (Constant(code[i + 1], out constant))
					Grow(f, constant + 1);
				else if (Local(code[i + 1], out local))
				{
					int offset;
					if (!(i + 3 < code.Count && Constant(code[i + 2], out offset) && code[i + 3].code == OpCodes.Add))
						offset = 0;
					if (!indexOf.ContainsKey(local))
						indexOf[local] = new List<KeyValuePair<FieldInfo, int>>();
					indexOf[local].Add(new KeyValuePair<FieldInfo, int>(f, offset));
				}
				else if (IndexedLater(code, i + 1))
					Grow(f, ARRAY_LENGTH);
			}
			// A loop's bound: ldloc i, ldc N, then clt / blt (i < N) or cgt, ldc 0, ceq / bgt / ble (i <= N);
			// a bare cgt is a test (i > 0), not a bound.
			foreach (KeyValuePair<int, List<KeyValuePair<FieldInfo, int>>> entry in indexOf)
			{
				int bound = 0;
				FieldInfo lengthOf = null;
				for (int i = 0; i + 2 < code.Count; i++)
				{
					int local, constant, zero;
					if (!Local(code[i], out local) || local != entry.Key)
						continue;
					// i < F.Length: ldloc i, (ldarg), ldfld F, ldlen, conv.i4, clt / blt (not clt, ldc 0, ceq: i >= F.Length).
					if (i + 5 < code.Count && code[i + 2].code == OpCodes.Ldfld && code[i + 3].code == OpCodes.Ldlen
						&& (code[i + 5].code == OpCodes.Blt || code[i + 5].code == OpCodes.Blt_S
							|| (code[i + 5].code == OpCodes.Clt && !(i + 7 < code.Count && Constant(code[i + 6], out zero) && zero == 0 && code[i + 7].code == OpCodes.Ceq))))
						lengthOf = Field(method, code[i + 2].operand);
					if (!Constant(code[i + 1], out constant))
						continue;
					OpCode compare = code[i + 2].code;
					bool atMost = compare == OpCodes.Cgt && i + 4 < code.Count && Constant(code[i + 3], out zero) && zero == 0 && code[i + 4].code == OpCodes.Ceq;
					if (compare == OpCodes.Clt || compare == OpCodes.Blt || compare == OpCodes.Blt_S || compare == OpCodes.Bge || compare == OpCodes.Bge_S)
						bound = Math.Max(bound, constant);
					else if (atMost || compare == OpCodes.Bgt || compare == OpCodes.Bgt_S || compare == OpCodes.Ble || compare == OpCodes.Ble_S)
						bound = Math.Max(bound, constant + 1);
				}
				if (bound > 0)
					foreach (KeyValuePair<FieldInfo, int> indexed in entry.Value)
						Grow(indexed.Key, bound + indexed.Value);
				else
					lengthLoops.Add(new KeyValuePair<FieldInfo, List<KeyValuePair<FieldInfo, int>>>(lengthOf, entry.Value));
			}
		}

		static string Name(MethodBase method, Instruction i)
		{
			MethodInfo m = IsCall(i) ? Member(method, i.operand) as MethodInfo : null;
			return m == null ? null : m.Name;
		}

		/// <summary>A chain F(.gameObject).transform.parent(.parent) ending at end: what it starts
		/// from (a field, an element of one, or the component itself), and how many parents up it goes.</summary>
		static MemberInfo Parents(MethodBase method, List<Instruction> code, int end, out int depth)
		{
			depth = 0;
			int j = end;
			while (j >= 0 && Name(method, code[j]) == "get_parent")
			{
				depth++;
				j--;
			}
			if (j >= 0 && Name(method, code[j]) == "get_transform")
				j--;
			if (j >= 0 && Name(method, code[j]) == "get_gameObject")
				j--;
			if (j >= 0 && (code[j].code == OpCodes.Ldelem_Ref || Name(method, code[j]) == "get_Item"))
				j -= 2;
			if (j < 0 || depth == 0)
				return null;
			FieldInfo f = code[j].code == OpCodes.Ldfld || code[j].code == OpCodes.Ldsfld ? Field(method, code[j].operand) : null;
			if ((code[j].code == OpCodes.Ldarg_0 && !method.IsStatic) || (f != null && f.Name.Contains("__this")))
			{
				Type self = method.DeclaringType;
				while (self.DeclaringType != null && self.Name.Contains("<"))
					self = self.DeclaringType;
				return self;
			}
			return f;
		}

		static void Parent(MethodBase method, List<Instruction> code, int end)
		{
			int depth;
			MemberInfo from = Parents(method, code, end, out depth);
			if (from == null)
				return;
			int known;
			if (!groupDepth.TryGetValue(from, out known) || known < depth)
				groupDepth[from] = depth;
			// ...parent.gameObject.SetActive(true): that group is shown by the code.
			if (end + 3 < code.Count && Name(method, code[end + 1]) == "get_gameObject" && code[end + 2].code == OpCodes.Ldc_I4_1 && Member(method, code[end + 3].operand) as MethodInfo == typeof(GameObject).GetMethod("SetActive"))
				shownGroups.Add(new KeyValuePair<MemberInfo, int>(from, depth));
		}

		/// <summary>What a chain of instructions ending at end starts from: the component itself (its
		/// class), or a field (an element of one), maybe through .gameObject and .transform.</summary>
		static MemberInfo Source(MethodBase method, List<Instruction> code, int end)
		{
			int j = end;
			if (j >= 0 && Name(method, code[j]) == "get_transform")
				j--;
			if (j >= 0 && Name(method, code[j]) == "get_gameObject")
				j--;
			// ((GameObject)Instantiate(X)): the copy holds what X holds.
			if (j >= 0 && (code[j].code == OpCodes.Castclass || code[j].code == OpCodes.Isinst))
				j--;
			if (j >= 0 && Name(method, code[j]) == "Instantiate")
				j--;
			if (j < 0)
				return null;
			FieldInfo f = code[j].code == OpCodes.Ldfld ? Field(method, code[j].operand) : null;
			if ((code[j].code == OpCodes.Ldarg_0 && !method.IsStatic) || (f != null && f.Name.Contains("__this")))
			{
				Type self = method.DeclaringType;
				while (self.DeclaringType != null && self.Name.Contains("<"))
					self = self.DeclaringType;
				return self;
			}
			if (code[j].code == OpCodes.Ldelem_Ref || Name(method, code[j]) == "get_Item")
				j -= 2;
			if (j >= 0 && (code[j].code == OpCodes.Ldfld || code[j].code == OpCodes.Ldsfld))
				return Field(method, code[j].operand);
			return null;
		}

		/// <summary>GetComponent&lt;T&gt;() (or GetComponentInChildren) whose result is used at once (not
		/// tested, not kept but in a field), or taken from a fresh copy of a prefab
		/// (Instantiate(X)).GetComponent&lt;T&gt;(): the object holds a T. So does one whose
		/// GetComponent("T") is cast to T and used at once.</summary>
		static bool Taken(MethodBase method, List<Instruction> code, int call, out Type type)
		{
			type = null;
			MethodInfo m = Member(method, code[call].operand) as MethodInfo;
			if (m != null && m.Name == "GetComponent" && !m.IsGenericMethod && call >= 1 && code[call - 1].code == OpCodes.Ldstr && call + 2 < code.Count && code[call + 1].code == OpCodes.Castclass)
			{
				type = Member(method, code[call + 1].operand) as Type;
				return type != null && !type.IsAbstract && (IsCall(code[call + 2]) || code[call + 2].code == OpCodes.Ldstr);
			}
			if (m == null || (m.Name != "GetComponent" && m.Name != "GetComponentInChildren") || !m.IsGenericMethod || (m.DeclaringType != typeof(GameObject) && m.DeclaringType != typeof(Component)) || call + 1 >= code.Count)
				return false;
			Instruction next = code[call + 1];
			string name = next.code.Name;
			int before = call - 1;
			if (before >= 0 && (code[before].code == OpCodes.Castclass || code[before].code == OpCodes.Isinst))
				before--;
			// Only a prefab the class holds itself (this.X): a field reached through another
			// object may be shared by holders of other kinds (a list's row).
			bool copy = before >= 2 && Name(method, code[before]) == "Instantiate" && code[before - 1].code == OpCodes.Ldfld && code[before - 2].code == OpCodes.Ldarg_0 && !method.IsStatic;
			if (copy)
			{
				type = m.GetGenericArguments()[0];
				return !type.IsAbstract;
			}
			// Kept in a field is taken too when it comes from another field's object (a button's sprite).
			bool kept = next.code == OpCodes.Stfld && Source(method, code, call - 1) is FieldInfo;
			if (next.code.FlowControl == FlowControl.Branch || next.code.FlowControl == FlowControl.Cond_Branch || next.code.FlowControl == FlowControl.Return
				|| name.StartsWith("st") && !kept || name.StartsWith("c") && !name.StartsWith("call") || next.code == OpCodes.Ldnull || (Name(method, next) ?? "").StartsWith("op_")
				|| next.code == OpCodes.Dup || next.code == OpCodes.Pop)
				return false;
			type = m.GetGenericArguments()[0];
			return !type.IsAbstract;
		}

		/// <summary>X.FindChild("name") / X.Find("name") on a transform: the child's name.</summary>
		static void Found(MethodBase method, List<Instruction> code, int call)
		{
			MethodInfo m = Member(method, code[call].operand) as MethodInfo;
			if (m == null || m.DeclaringType != typeof(Transform) || call < 2 || code[call - 1].code != OpCodes.Ldstr)
				return;
			string name;
			try
			{
				name = method.Module.ResolveString(code[call - 1].operand);
			}
			catch (ArgumentException)
			{
				return;
			}
			// X.transform.parent.Find("name"): a child of X's parent ("../name").
			int end = call - 2;
			while (end >= 0 && Name(method, code[end]) == "get_parent")
			{
				name = "../" + name;
				end--;
			}
			MemberInfo from = Source(method, code, end);
			if (from == null || name.Replace("../", "").Contains("/"))
				return;
			if (!namedChildren.ContainsKey(from))
				namedChildren[from] = new HashSet<string>();
			namedChildren[from].Add(name);
		}

		/// <summary>What SetActive(true) was called on, the instructions before it ending at end.</summary>
		static void Shown(MethodBase method, List<Instruction> code, int end)
		{
			int j = end;
			MethodInfo getter = IsCall(code[j]) ? Member(method, code[j].operand) as MethodInfo : null;
			if (getter != null && getter.Name == "get_gameObject")
			{
				j--;
				if (j < 0)
					return;
				// this.gameObject: ldarg.0, or a coroutine's ldfld <>4__this.
				FieldInfo outer = code[j].code == OpCodes.Ldfld ? Field(method, code[j].operand) : null;
				if ((code[j].code == OpCodes.Ldarg_0 && !method.IsStatic) || (outer != null && outer.Name.Contains("__this")))
				{
					Type self = method.DeclaringType;
					while (self.DeclaringType != null && self.Name.Contains("<"))
						self = self.DeclaringType;
					showingThemselves.Add(self);
					return;
				}
			}
			// An element: ldfld F, (index), ldelem.ref or get_Item.
			getter = j >= 0 && IsCall(code[j]) ? Member(method, code[j].operand) as MethodInfo : null;
			if (j >= 0 && (code[j].code == OpCodes.Ldelem_Ref || (getter != null && getter.Name == "get_Item")))
				j -= 2;
			if (j >= 0 && (code[j].code == OpCodes.Ldfld || code[j].code == OpCodes.Ldsfld))
			{
				FieldInfo f = Field(method, code[j].operand);
				if (f != null)
					shownByCode.Add(f);
			}
		}

		/// <summary>An element is read or written within the next few instructions (an index that is a
		/// parameter or another field).</summary>
		static bool IndexedLater(List<Instruction> code, int from)
		{
			if (code[from].code != OpCodes.Ldarg_0 && code[from].code != OpCodes.Ldarg_1 && code[from].code != OpCodes.Ldarg_2 && code[from].code != OpCodes.Ldarg_3 && code[from].code != OpCodes.Ldarg_S)
				return false;
			for (int k = from + 1; k < code.Count && k <= from + 3; k++)
			{
				string name = code[k].code.Name;
				if (name.StartsWith("ldelem") || name.StartsWith("stelem"))
					return true;
			}
			return false;
		}

		static void Grow(FieldInfo f, int length)
		{
			int known;
			if (!arrayLengths.TryGetValue(f, out known) || known < length)
				arrayLengths[f] = length;
		}

		static bool Constant(Instruction i, out int value)
		{
			short v = i.code.Value;
			if (v >= OpCodes.Ldc_I4_M1.Value && v <= OpCodes.Ldc_I4_8.Value)
			{
				value = v - OpCodes.Ldc_I4_0.Value;
				return true;
			}
			value = i.operand;
			return i.code == OpCodes.Ldc_I4_S || i.code == OpCodes.Ldc_I4;
		}

		static bool Local(Instruction i, out int index)
		{
			short v = i.code.Value;
			if (v >= OpCodes.Ldloc_0.Value && v <= OpCodes.Ldloc_3.Value)
			{
				index = v - OpCodes.Ldloc_0.Value;
				return true;
			}
			index = i.operand;
			return i.code == OpCodes.Ldloc_S || i.code == OpCodes.Ldloc;
		}

		static bool IsCall(Instruction i)
		{
			return i.code == OpCodes.Call || i.code == OpCodes.Callvirt;
		}

		static MemberInfo Member(MethodBase method, int token)
		{
			try
			{
				return method.Module.ResolveMember(token, Generic(method.DeclaringType), method.IsGenericMethod ? method.GetGenericArguments() : null);
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		static FieldInfo Field(MethodBase method, int token)
		{
			try
			{
				FieldInfo f = method.Module.ResolveField(token, Generic(method.DeclaringType), method.IsGenericMethod ? method.GetGenericArguments() : null);
				// A field of a generic class is known by its open form.
				if (f.DeclaringType.IsGenericType && !f.DeclaringType.IsGenericTypeDefinition)
					f = f.DeclaringType.GetGenericTypeDefinition().GetField(f.Name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				return f;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}

		static Type[] Generic(Type type)
		{
			return type.IsGenericType ? type.GetGenericArguments() : null;
		}

		static List<Instruction> Decode(MethodBase method)
		{
			List<Instruction> list = new List<Instruction>();
			MethodBody body;
			try
			{
				body = method.GetMethodBody();
			}
			catch (Exception)
			{
				return list;
			}
			if (body == null)
				return list;
			byte[] il = body.GetILAsByteArray();
			int pos = 0;
			while (pos < il.Length)
			{
				short value = il[pos++];
				if (value == 0xFE)
					value = (short)(0xFE00 | il[pos++]);
				OpCode code;
				if (!opCodes.TryGetValue(value, out code))
					break;
				Instruction instruction = new Instruction { code = code };
				switch (code.OperandType)
				{
					case OperandType.InlineNone:
						break;
					case OperandType.ShortInlineI:
						instruction.operand = (sbyte)il[pos];
						pos += 1;
						break;
					case OperandType.ShortInlineVar:
						instruction.operand = il[pos];
						pos += 1;
						break;
					case OperandType.ShortInlineBrTarget:
						pos += 1;
						break;
					case OperandType.InlineVar:
						instruction.operand = BitConverter.ToUInt16(il, pos);
						pos += 2;
						break;
					case OperandType.InlineI8:
					case OperandType.InlineR:
						pos += 8;
						break;
					case OperandType.InlineSwitch:
						int count = BitConverter.ToInt32(il, pos);
						pos += 4 + 4 * count;
						break;
					default:
						instruction.operand = BitConverter.ToInt32(il, pos);
						pos += 4;
						break;
				}
				list.Add(instruction);
			}
			return list;
		}
	}
}
