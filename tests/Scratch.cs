using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class Scratch
{
	readonly ITestOutputHelper o;
	public Scratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Mines()
	{
		Driver.ToMainMenu();
		Driver.Do("click +", "touch 0 -1.5", "release", "wait 3");
		Driver.Find("Player").transform.position = new Vector3(5, 5, 0);
		Driver.Do("click Play");
		for (int i = 0; i < 40; i++)
		{
			Driver.Do("wait 0.5");
			GameObject m = Driver.Find("Mines(Clone)");
			o.WriteLine(Time.time + " " + (m == null ? "none" : m.transform.position + " v=" + m.rigidbody2D.velocity) + " " + Application.loadedLevelName + " " + DodgeGame.Playing + " " + Driver.Find("Right Wall").transform.position);
		}
	}
}
