/*
 * Builds the SignIn window in code next to a PostToServer object and drives it with Host taps and
 * keyboard typing. The tests check that accepted credentials are stored together with a service
 * ticket, that refused and unreachable sign-ins light different error renderers, and that
 * UniWebExamples logs a ticket. Each test calls World.Fresh before building, and each Server is
 * disposed by its using block.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// A1, A2: signing in to the account by the ticket flow of the sign-in service stand-in.
public class SignInTests
{
	/// <summary>
	/// Assigns every button, text and menu the window reads; the yes/no, error and success menus
	/// and the loading spheres start hidden.
	/// </summary>
	static SignIn Window()
	{
		SignIn si = null;
		Host.Build(() =>
		{
			World.Camera();
			World.Add<PostToServer>("PostToServer");
			GameObject go = World.Object("SignIn", Vector3.zero);
			si = go.AddComponent<SignIn>();
			si.goSignInWindow = World.Object("SignInWindow", Vector3.zero, go.transform);
			Transform w = si.goSignInWindow.transform;
			si.UsernameButton = World.Button("Username", new Vector3(0f, 6f, 0f), w);
			si.PasswordButton = World.Button("Password", new Vector3(0f, 3f, 0f), w);
			si.LogInButton = World.Button("LogIn", new Vector3(0f, 0f, 0f), w);
			si.CloseButton = World.Button("Close", new Vector3(6f, 8f, 0f), w);
			si.ForgotUsernameButton = World.Button("ForgotUsername", new Vector3(-6f, -4f, 0f), w);
			si.ForgotPasswordButton = World.Button("ForgotPassword", new Vector3(6f, -4f, 0f), w);
			si.SignUpButton = World.Button("SignUp", new Vector3(0f, -8f, 0f), w);
			si.tmLogIn = World.Text("LogInText", si.LogInButton.transform);
			si.tmUsername = World.Text("UsernameText", si.UsernameButton.transform);
			si.tmPassword = World.Text("PasswordText", si.PasswordButton.transform);
			si.goUserNameDefault = World.Object("UsernameDefault", Vector3.zero, w);
			si.goPasswordDefault = World.Object("PasswordDefault", Vector3.zero, w);
			si.goYesNoMenu = World.Hidden("YesNo", go.transform);
			si.YesButton = World.Button("Yes", new Vector3(-4f, 0f, 0f), si.goYesNoMenu.transform);
			si.NoButton = World.Button("No", new Vector3(4f, 0f, 0f), si.goYesNoMenu.transform);
			si.goErrorMenu = World.Hidden("Error", go.transform);
			si.RetryButton = World.Button("Retry", Vector3.zero, si.goErrorMenu.transform);
			si.reError1 = World.Box("Error1", Vector3.zero, si.goErrorMenu.transform).GetComponent<Renderer>();
			si.reError2 = World.Box("Error2", Vector3.zero, si.goErrorMenu.transform).GetComponent<Renderer>();
			si.reError3 = World.Box("Error3", Vector3.zero, si.goErrorMenu.transform).GetComponent<Renderer>();
			si.goSuccessMenu = World.Hidden("Success", go.transform);
			si.SuccessButton = World.Button("SuccessOk", Vector3.zero, si.goSuccessMenu.transform);
			si.LogInAnotherAccountButton = World.Button("Another", new Vector3(0f, -20f, 0f), go.transform);
			si.LogInButton_Quest = World.Button("LogInQuest", new Vector3(0f, -20f, 0f), go.transform);
			si.goGroupScan = World.Object("GroupScan", Vector3.zero);
			si.goBlackground = World.Object("Black", Vector3.zero);
			si.goLoadingSpheres = World.Hidden("LoadingSpheres", go.transform);
		});
		return si;
	}

	/// <summary>
	/// The log-in button's bInput stays false with only a username and turns true once a password
	/// is typed; the password field must open a secure keyboard, and the flow ends by confirming in
	/// the yes/no menu.
	/// </summary>
	static void SignInAs(SignIn si, string user, string password)
	{
		Host.Tap(si.UsernameButton.gameObject);
		Host.Keyboard.Type(user);
		Host.Frames(2);
		Assert.False(si.LogInButton.bInput);
		Host.Tap(si.PasswordButton.gameObject);
		Assert.True(Host.Keyboard.secure);
		Host.Keyboard.Type(password);
		Host.Frames(2);
		Assert.True(si.LogInButton.bInput);
		Host.Tap(si.LogInButton.gameObject);
		Host.Tap(si.YesButton.gameObject);
	}

	[Fact]
	public void A1_TypedCredentialsArePostedAndKeptOnSuccess()
	{
		using (new Server())
		{
			World.Fresh();
			SignIn si = Window();
			SignInAs(si, "sampleuser", "YOUR_PASSWORD");
			// One asterisk per typed password character, 13 here.
			Assert.Equal("*************", si.tmPassword.text);
			Assert.True(Host.Until(() => si.goSuccessMenu.activeSelf));
			Assert.Equal("sampleuser", GLOBAL.CASUserName);
			Assert.Equal("YOUR_PASSWORD", GLOBAL.CASPassword);
			Assert.StartsWith("ST-", PostToServer.PTS.sServiceTicket);
			Assert.False(si.goLoadingSpheres.activeSelf);
		}
	}

	[Fact]
	public void A1_RefusedCredentialsShowErrorOneAndUnreachableServiceErrorTwo()
	{
		using (new Server())
		{
			World.Fresh();
			SignIn si = Window();
			SignInAs(si, "sampleuser", "wrong");
			Assert.True(Host.Until(() => si.goErrorMenu.activeSelf));
			Assert.True(si.reError1.enabled);
			Assert.False(si.reError2.enabled);
			// The ?? lets a null and an empty user name both count as not signed in.
			Assert.Equal("", GLOBAL.CASUserName ?? "");
		}
		World.Fresh();
		// Points the service at an address the test expects to fail, which must light the second
		// error; the finally block clears it so later tests are unaffected.
		Environment.SetEnvironmentVariable("STANDIN_SERVER", "http://127.0.0.1:1");
		try
		{
			SignIn si = Window();
			SignInAs(si, "sampleuser", "YOUR_PASSWORD");
			Assert.True(Host.Until(() => si.goErrorMenu.activeSelf));
			Assert.True(si.reError2.enabled);
		}
		finally { Environment.SetEnvironmentVariable("STANDIN_SERVER", null); }
	}

	[Fact]
	public void A2_UniWebExampleLogsAServiceTicket()
	{
		using (new Server())
		{
			World.Fresh();
			Host.Build(() => World.Add<UniWebExamples>("UniWeb"));
			// Waits until some log line starts with ST-, the same prefix A1 checks on the stored
			// ticket.
			Assert.True(Host.Until(() => Host.Log.Any(l => l.StartsWith("ST-"))));
			Assert.Contains("ST Response :", Host.Log);
		}
	}
}
