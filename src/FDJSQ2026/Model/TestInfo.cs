/*
 * Holds one string and four integers, each in a private field hidden from the debugger and exposed
 * by a plain get/set property. The ComponentModel attributes put all five under one category with
 * display names and mark them read-only for components that honor them. Construction runs
 * InitializeRuntime, then passes the new instance to K5PgfJ9n5Hi5kJ71V2h.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace FDJSQ2026.Model
{
	public partial class TestInfo
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _name;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _age;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _score;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _hobby;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _gender;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			GwHIBRONHxyOfk4i39.kjnCeBciTFAQFDfOsu.tElpUbEz0LAhw();
		}

		/// <summary>
		/// ReadOnly(true) only affects editors that read the attribute; code can still assign
		/// A_NAME through the public setter.
		/// </summary>
		[Category("个人信息")]
		[DisplayName("姓名")]
		[ReadOnly(true)]
		public string A_NAME
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_name = value;
			}
		}

		[DisplayName("年龄")]
		[Category("个人信息")]
		[ReadOnly(true)]
		public int B_AGE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _age;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_age = value;
			}
		}

		[Category("个人信息")]
		[ReadOnly(true)]
		[DisplayName("分数")]
		public int C_SCORE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _score;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_score = value;
			}
		}

		[ReadOnly(true)]
		[Category("个人信息")]
		[DisplayName("爱好")]
		public int D_HOBBY
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _hobby;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_hobby = value;
			}
		}

		[Category("个人信息")]
		[DisplayName("性别")]
		[ReadOnly(true)]
		public int E_GENDER
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _gender;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_gender = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TestInfo()
		{
			InitializeRuntime();
			// The instance passed here still has default field values: a null name and zero
			// integers.
			K5PgfJ9n5Hi5kJ71V2h(this);
		}
	}
}
