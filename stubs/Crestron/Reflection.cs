// Stand-in for the Crestron runtime: Crestron.SimplSharp.Reflection, handing on to System.Reflection.
using System;
using System.Linq;

namespace Crestron.SimplSharp.Reflection
{
	/// <summary>
	/// Only Static and Public exist here, numbered as in System.Reflection because GetFields casts
	/// them across; Crestron's BindingFlags also offers Instance, NonPublic and the other flags.
	/// </summary>
	[Flags]
	public enum BindingFlags
	{
		Static = 8,
		Public = 16
	}

	public class CType
	{
		private readonly Type _Type;

		public CType(Type type) { _Type = type; }

		public static implicit operator CType(Type type) { return type == null ? null : new CType(type); }

		public static implicit operator Type(CType type) { return ReferenceEquals(type, null) ? null : type._Type; }

		public static bool operator ==(CType left, Type right) { return (Type)left == right; }

		public static bool operator !=(CType left, Type right) { return (Type)left != right; }

		public override bool Equals(object obj) { return obj is CType ? _Type == ((CType)obj)._Type : _Type == obj as Type; }

		public override int GetHashCode() { return _Type.GetHashCode(); }

		public CType BaseType { get { return _Type.BaseType; } }

		public bool IsEnum { get { return _Type.IsEnum; } }

		public bool IsAssignableFrom(CType c) { return _Type.IsAssignableFrom(c); }

		public MemberInfo[] GetMember(string name) { return _Type.GetMember(name).Select(MemberInfo.Wrap).ToArray(); }

		public MemberInfo[] GetMembers() { return _Type.GetMembers().Select(MemberInfo.Wrap).ToArray(); }

		public FieldInfo[] GetFields(BindingFlags bindingAttr)
		{
			return _Type.GetFields((System.Reflection.BindingFlags)bindingAttr).Select(x => new FieldInfo(x)).ToArray();
		}
	}

	public class MemberInfo
	{
		private readonly System.Reflection.MemberInfo _Member;

		internal MemberInfo(System.Reflection.MemberInfo member) { _Member = member; }

		internal static MemberInfo Wrap(System.Reflection.MemberInfo member)
		{
			var method = member as System.Reflection.MethodInfo;
			return method != null ? new MethodInfo(method) : new MemberInfo(member);
		}

		public string Name { get { return _Member.Name; } }
	}

	public class MethodInfo : MemberInfo
	{
		private readonly System.Reflection.MethodInfo _Method;

		internal MethodInfo(System.Reflection.MethodInfo method) : base(method) { _Method = method; }

		public ParameterInfo[] GetParameters() { return _Method.GetParameters().Select(x => new ParameterInfo(x)).ToArray(); }

		public object Invoke(object obj, object[] parameters) { return _Method.Invoke(obj, parameters); }
	}

	public class FieldInfo : MemberInfo
	{
		private readonly System.Reflection.FieldInfo _Field;

		internal FieldInfo(System.Reflection.FieldInfo field) : base(field) { _Field = field; }

		public object GetValue(object obj) { return _Field.GetValue(obj); }
	}

	public class ParameterInfo
	{
		private readonly System.Reflection.ParameterInfo _Parameter;

		internal ParameterInfo(System.Reflection.ParameterInfo parameter) { _Parameter = parameter; }

		public string Name { get { return _Parameter.Name; } }

		public CType ParameterType { get { return _Parameter.ParameterType; } }
	}
}
