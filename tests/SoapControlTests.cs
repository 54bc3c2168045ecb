/*
 * Tilts against the soap's lean each frame, judged by its z angle against 180, until a game event
 * arrives. The game must finish with a score above 9, just under the shown time.
 */
using UnityEngine;
using Xunit;

public class SoapControlTests : SceneTest
{
	public SoapControlTests() : base("SoapControl") { }

	[Fact]
	public void TiltingAgainstTheLeanKeepsTheSoapUpUntilItFalls()
	{
		SoapControl soap = Find<SoapControl>();
		// 0.2 at most: holding more than that may flip the drift.
		Until(() =>
		{
			Host.Tilt(soap.soapObject.transform.eulerAngles.z < 180 ? 0.2f : -0.2f);
			return events.Count > 0;
		}, 120);
		Assert.Equal(new[] { "GameFinish" }, events);
		Assert.True(Score > 9);
		Assert.InRange(float.Parse(soap.TimeText.text) - Score, 0, 0.025f);
	}
}
