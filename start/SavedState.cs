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
	///   at a constant index (slots[0]) gets enough elements for it.
	/// </summary>
	public static class SavedState
	{
		public const int ARRAY_LENGTH = 10;

		static HashSet<FieldInfo> shownByCode;
		static HashSet<Type> showingThemselves;
		static Dictionary<FieldInfo, int> arrayLengths;
		// Objects the code reaches through transform.parent (or parent.parent): they sit in that
		// many groups of their own; a group the code shows waits hidden too.
		static Dictionary<MemberInfo, int> groupDepth;
		static HashSet<KeyValuePair<MemberInfo, int>> shownGroups;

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

		// The names the scene gave an array's elements where the code reads a number from the name
		// (obj.name.Substring(n)): {0} is the element's index, {1} the index + 1.
		static Dictionary<string, string> savedNames = new Dictionary<string, string>
		{
			// the relic info's bless places (UIPopupRelicInfo.OnBtnBless: the place from 1, after 9 characters)
			{ "UIPopupRelicInfo.btnMagic", "btnMagic_{1}" },
		};

		// Objects the scene saved shown although the code shows them too (class.field).
		static HashSet<string> savedShown = new HashSet<string>
		{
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
			return arrayLengths.TryGetValue(field, out length) ? length : 0;
		}

		/// <summary>Hides, below every component of the scene, the objects the code shows itself.</summary>
		public static void Arrange()
		{
			Read();
			List<GameObject> objects = Engine.allObjects().ToList();
			foreach (GameObject go in objects)
				foreach (Component c in go.GetComponents<Component>())
					for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType)
					{
						int depth;
						if (groupDepth.TryGetValue(t, out depth) && go.transform.parent != null)
							Group(new[] { go }, go.name, depth, t);
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (groupDepth.TryGetValue(f, out depth))
								Group(Below(f.GetValue(c), go).ToArray(), f.Name, depth, f);
					}
			foreach (GameObject go in objects)
				foreach (Component c in go.GetComponents<Component>())
					for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType)
					{
						if (showingThemselves.Contains(t) && go.transform.parent != null)
							go.SetActive(false);
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (shownByCode.Contains(f))
								foreach (GameObject shown in Below(f.GetValue(c), go))
									shown.SetActive(false);
							Elements(f.GetValue(c) as Array, t.Name + "." + f.Name);
						}
					}
			foreach (GameObject go in objects)
				foreach (Component c in go.GetComponents<Component>())
					for (Type t = c.GetType(); t != null && t.Assembly == game; t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (savedShown.Contains(t.Name + "." + f.Name))
								foreach (GameObject shown in Below(f.GetValue(c), go))
									shown.SetActive(true);
		}

		/// <summary>An array's elements as the scene saved them: their names.</summary>
		static void Elements(Array array, string field)
		{
			string name;
			if (array == null || array.Length == 0 || !(array.GetValue(0) is Component))
				return;
			if (savedNames.TryGetValue(field, out name))
				for (int i = 0; i < array.Length; i++)
					((Component)array.GetValue(i)).gameObject.name = string.Format(name, i, i + 1);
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
			showingThemselves = new HashSet<Type>();
			groupDepth = new Dictionary<MemberInfo, int>();
			shownGroups = new HashSet<KeyValuePair<MemberInfo, int>>();
			arrayLengths = new Dictionary<FieldInfo, int>();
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
		}

		static void Read(MethodBase method)
		{
			List<Instruction> code = Decode(method);
			MethodInfo setActive = typeof(GameObject).GetMethod("SetActive");
			Dictionary<int, List<FieldInfo>> indexOf = new Dictionary<int, List<FieldInfo>>();
			for (int i = 0; i < code.Count; i++)
			{
				if (IsCall(code[i]) && i >= 2 && code[i - 1].code == OpCodes.Ldc_I4_1 && Member(method, code[i].operand) as MethodInfo == setActive)
					Shown(method, code, i - 2);
				if (IsCall(code[i]) && Name(method, code[i]) == "get_parent" && (i + 1 >= code.Count || Name(method, code[i + 1]) != "get_parent"))
					Parent(method, code, i);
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
					if (!indexOf.ContainsKey(local))
						indexOf[local] = new List<FieldInfo>();
					indexOf[local].Add(f);
				}
				else if (IndexedLater(code, i + 1))
					Grow(f, ARRAY_LENGTH);
			}
			// A loop's bound: ldloc i, ldc N, then clt / blt (i < N) or cgt / bgt / ble (i <= N).
			foreach (KeyValuePair<int, List<FieldInfo>> entry in indexOf)
			{
				int bound = 0;
				for (int i = 0; i + 2 < code.Count; i++)
				{
					int local, constant;
					if (!Local(code[i], out local) || local != entry.Key || !Constant(code[i + 1], out constant))
						continue;
					OpCode compare = code[i + 2].code;
					if (compare == OpCodes.Clt || compare == OpCodes.Blt || compare == OpCodes.Blt_S || compare == OpCodes.Bge || compare == OpCodes.Bge_S)
						bound = Math.Max(bound, constant);
					else if (compare == OpCodes.Cgt || compare == OpCodes.Bgt || compare == OpCodes.Bgt_S || compare == OpCodes.Ble || compare == OpCodes.Ble_S)
						bound = Math.Max(bound, constant + 1);
				}
				foreach (FieldInfo f in entry.Value)
					Grow(f, bound > 0 ? bound : ARRAY_LENGTH);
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
