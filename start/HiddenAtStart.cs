using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

namespace GameStart
{
	/// <summary>
	/// Which objects a scene saved hidden, read from the code: an object that the game's own code
	/// shows (field.SetActive(true), field.gameObject.SetActive(true), also for an element of an
	/// array or list field) waits hidden until the code shows it. Everything else is saved active.
	/// The code is read from its compiled form, so each call names exactly the field it shows.
	/// </summary>
	public static class HiddenAtStart
	{
		static HashSet<FieldInfo> shownByCode;

		static readonly Dictionary<short, OpCode> opCodes = typeof(OpCodes)
			.GetFields(BindingFlags.Public | BindingFlags.Static)
			.Select(f => (OpCode)f.GetValue(null))
			.ToDictionary(o => o.Value);

		struct Instruction
		{
			public OpCode code;
			public int token;
		}

		/// <summary>Hides, in every component of the scene, the objects its fields name that the code shows itself.</summary>
		public static void Arrange()
		{
			if (shownByCode == null)
				shownByCode = Scan(typeof(Main).Assembly);
			foreach (GameObject go in Engine.allObjects().ToList())
			{
				foreach (Component c in go.GetComponents<Component>())
				{
					for (Type t = c.GetType(); t != null && t.Assembly == typeof(Main).Assembly; t = t.BaseType)
					{
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (shownByCode.Contains(f))
								Hide(f.GetValue(c), c.gameObject);
						}
					}
				}
			}
		}

		static void Hide(object value, GameObject holder)
		{
			if (value is System.Collections.IEnumerable && !(value is string))
			{
				foreach (object item in (System.Collections.IEnumerable)value)
					Hide(item, holder);
				return;
			}
			GameObject go = value as GameObject ?? (value is Component ? ((Component)value).gameObject : null);
			// Only objects below the holder (made for its fields); never the holder or a scene root.
			if (go != null && go != holder && go.transform.IsChildOf(holder.transform))
				go.SetActive(false);
		}

		/// <summary>The fields whose object (or element's object) some method shows with SetActive(true).</summary>
		static HashSet<FieldInfo> Scan(Assembly assembly)
		{
			HashSet<FieldInfo> fields = new HashSet<FieldInfo>();
			MethodInfo setActive = typeof(GameObject).GetMethod("SetActive");
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				types = e.Types.Where(t => t != null).ToArray();
			}
			foreach (Type type in types)
			{
				foreach (MethodBase method in type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Cast<MethodBase>()
					.Concat(type.GetConstructors(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
				{
					List<Instruction> code = Decode(method);
					for (int i = 2; i < code.Count; i++)
					{
						if (!IsCall(code[i]) || code[i - 1].code != OpCodes.Ldc_I4_1 || Resolve(method, code[i].token) as MethodInfo != setActive)
							continue;
						int j = i - 2;
						if (IsCall(code[j]) && Resolve(method, code[j].token) is MethodInfo && ((MethodInfo)Resolve(method, code[j].token)).Name == "get_gameObject")
							j--;
						// An element: ldfld F, (index), ldelem.ref or get_Item.
						if (j >= 0 && (code[j].code == OpCodes.Ldelem_Ref || (IsCall(code[j]) && Resolve(method, code[j].token) is MethodInfo && ((MethodInfo)Resolve(method, code[j].token)).Name == "get_Item")))
							j -= 2;
						if (j >= 0 && (code[j].code == OpCodes.Ldfld || code[j].code == OpCodes.Ldsfld))
						{
							FieldInfo f = Resolve(method, code[j].token, true) as FieldInfo;
							if (f != null)
								fields.Add(f);
						}
					}
				}
			}
			return fields;
		}

		static bool IsCall(Instruction i)
		{
			return i.code == OpCodes.Call || i.code == OpCodes.Callvirt;
		}

		static MemberInfo Resolve(MethodBase method, int token, bool field = false)
		{
			try
			{
				Type[] typeArgs = method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null;
				Type[] methodArgs = method.IsGenericMethod ? method.GetGenericArguments() : null;
				if (field)
					return method.Module.ResolveField(token, typeArgs, methodArgs);
				return method.Module.ResolveMember(token, typeArgs, methodArgs);
			}
			catch (ArgumentException)
			{
				return null;
			}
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
					case OperandType.ShortInlineBrTarget:
					case OperandType.ShortInlineI:
					case OperandType.ShortInlineVar:
						pos += 1;
						break;
					case OperandType.InlineVar:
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
						instruction.token = BitConverter.ToInt32(il, pos);
						pos += 4;
						break;
				}
				list.Add(instruction);
			}
			return list;
		}
	}
}
