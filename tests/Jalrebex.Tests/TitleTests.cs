/*
 * Checks the first start: with no saved name the title asks for one, an empty entry keeps the
 * prompt open, and a typed name is saved to PlayerPrefs and shown on the select screen.
 */
using Jalrebex.Play;
using UnityEngine;
using Xunit;

namespace Jalrebex.Tests
{
	public class TitleTests : GameTest
	{
		[Fact]
		public void FirstStartAsksANameRefusesAnEmptyOneAndGoesToTheSelectScreen()
		{
			Start();
			Do("tap TouchToStart");
			Assert.NotNull(GameObject.Find("Canvas/EnterUserName"));

			Do("type Canvas/EnterUserName/InputField ", "tap Canvas/EnterUserName/EnterButton");
			Assert.NotNull(GameObject.Find("Canvas/EnterUserName"));

			Do("type Canvas/EnterUserName/InputField Alice", "tap Canvas/EnterUserName/EnterButton");
			Assert.Contains("PlayerName: Alice", Host.Look());
			Assert.Equal("Alice", PlayerPrefs.GetString("UserName", ""));
		}
	}
}
