/*
 * Checks the small shared libraries directly. It covers the conversion of managed strings to
 * zero-terminated wide-char buffers and the matching of entity class bits. It also covers the
 * version string, the splitting of window-state flags, the completeness of the image lists and
 * cursors, language switching, and starting the rendering engine on a real window handle.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Belrivel;
using Belrivel.CommonsManaged;
using Belrivel.CStoCPP3D;
using Belrivel.Images;
using Xunit;

namespace Belrivel.Tests
{
	public class ToolsTests
	{
		[Fact]
		public unsafe void StringsBecomeZeroTerminatedWideChars()
		{
			// The returned pointer is read as a C string, so the terminator must sit at index 3,
			// right after the three characters.
			char* chars = Belrivel.Tools.Tools.STRINGTOWCHAR("abc");
			Assert.Equal("abc", new string(chars));
			Assert.Equal('\0', chars[3]);

			// The buffer is set to 'x' first, so the assertion proves that copying an empty string
			// writes the terminator.
			char* buffer = stackalloc char[2];
			buffer[0] = 'x';
			Belrivel.Tools.Tools.STRINGCOPYTOWCHAR("", buffer);
			Assert.Equal('\0', buffer[0]);
		}
	}

	public class CommonsTests
	{
		[Theory]
		[InlineData(ActiveEntityClasses.CoreDeviceServoMotor, ActiveEntityClasses.CoreDevice, true)]
		[InlineData(ActiveEntityClasses.CoreDeviceServoMotor, ActiveEntityClasses.CoreDeviceMotor, false)]
		[InlineData(ActiveEntityClasses.Emitter, ActiveEntityClasses.EmitterReceiver, true)]
		[InlineData(ActiveEntityClasses.None, ActiveEntityClasses.None, false)]
		public void AnEntityIsAcceptableWhenItSharesTheRootAndARequiredSubclass(ActiveEntityClasses tested, ActiveEntityClasses required, bool acceptable)
		{
			// Both enum values are cast to uint because the check works on raw class bits.
			Assert.Equal(acceptable, CommonsManaged.Tools.IsAcceptableActiveEntityClass((uint)tested, (uint)required));
		}

		[Fact]
		public void TheVersionStringIsBuiltFromItsNumbers()
		{
			var version = new Belrivel.CommonsManaged.Version();
			Assert.Equal(version.MajorVersion + "." + version.MiddleVersion + "." + version.MinorVersion, version.VersionString);
			Assert.False(version.TimeLimited);
		}

		[Fact]
		public void AWindowStateSplitsIntoStartupAndShowFlags()
		{
			// A single value carries both a startup flag and a show flag, and each getter must
			// return only its own part.
			WindowState state = WindowState.StartupRemember | WindowState.ShowMaximized;
			Assert.Equal(WindowState.StartupRemember, CommonsManaged.Tools.GetWindowStateStartupState(state));
			Assert.Equal(WindowState.ShowMaximized, CommonsManaged.Tools.GetWindowStateShowState(state));
		}
	}

	public class ImagesTests
	{
		[Fact]
		public void EachImageListHasOneImageForEachSlotOfItsEnum()
		{
			// Finds every MImageList subclass in the library by reflection, so adding a new list
			// changes the expected count of 16.
			var lists = typeof(MImageList).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MImageList))).ToList();
			Assert.Equal(16, lists.Count);
			foreach (Type list in lists)
			{
				// Distinct numeric values are counted, so enum names sharing a value take only one
				// slot.
				int slots = Enum.GetValues(list.GetNestedType("index")).Cast<object>().Select(Convert.ToInt32).Distinct().Count();
				// GetImageList is invoked with a null target, so each list class must expose it as
				// a static method.
				var images = (ImageList)list.GetMethod("GetImageList").Invoke(null, null);
				Assert.True(slots == images.Images.Count, list.Name);
			}
		}

		[Fact]
		public void TheCursorsLoadByIndexAndAnyOtherIndexGivesNone()
		{
			foreach (int index in Enum.GetValues(typeof(MCursors.index)))
				Assert.NotNull(MCursors.LoadCursor(index));
			// Index 3 is expected to give null instead of throwing.
			Assert.Null(MCursors.LoadCursor(3));
		}
	}

	public class StringsTests
	{
		[Fact]
		public void TextsFollowTheChosenLanguage()
		{
			try
			{
				// The chosen language is global, so the finally block restores English for every
				// test that runs afterwards.
				Strings.ChooseLangage(Langage.FR);
				Assert.Equal("Ajouter", Strings.Add);
				Strings.ChooseLangage(Langage.EN);
				Assert.Equal("Add", Strings.Add);
			}
			finally
			{
				Strings.ChooseLangage(Langage.EN);
			}
		}
	}

	public class EngineTests
	{
		[Fact]
		public void TheEngineStartsMakesItsSurfaceAndAnswersTheDeviceCheck()
		{
			using (var form = new Form())
			{
				var engine = new Engine();
				// Before Startup, creating the surface on the window handle fails.
				Assert.False(engine.CreatePrimaryDeviceSurface(form.Handle, true));

				string error = "";
				// Startup returns a nonzero render handle and leaves the error string empty; later
				// calls use that handle.
				UInt64 render = engine.Startup(ref error);
				Assert.NotEqual(0UL, render);
				Assert.Equal("", error);
				Assert.True(engine.CreatePrimaryDeviceSurface(form.Handle, true));
				uint canSaveAccess = 0;
				Assert.True(engine.CheckD3DDevice(render, ref canSaveAccess));
				// After a reset, the device check must still succeed on the same handle.
				engine.ResetD3DDevice(render);
				Assert.True(engine.CheckD3DDevice(render, ref canSaveAccess));
			}
		}
	}
}
