using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class MatchJobsTests : Play
{
	readonly List<string> got = new List<string>();
	readonly ITestOutputHelper o;
	public MatchJobsTests(ITestOutputHelper o)
	{
		this.o = o;
		PhotonHost.PeerReceived += (peer, content) => { var b = content as byte[]; if (b == null) return; var s = peer; for (int i = 0; i + 4 <= b.Length; i += 4) s += " " + BitConverter.ToInt32(b, i); got.Add(s); };
	}

	[Fact]
	public void Explore()
	{
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Do("click GuestButton", "frames 120", "click MultiplayerButton", "click QuickMatchButton", "click DeathMatchButton", "click GoButton", "frames 60");
		o.WriteLine("scene " + Scene + " t=" + sw.ElapsedMilliseconds);
		var g = Find<InGameController>();
		o.WriteLine("idx " + g.MyIndex + " players " + g.HowManyPlayers + " texts " + string.Join("|", Texts));
		Do("peer join Bob");
		PhotonHost.PeerSetProperties("Bob", new Hashtable { { "GD", 1 } });
		Do("peer send Bob i:0 i:1 i:0 i:2 s:Bob", "frames 5");
		o.WriteLine("body " + g.AllPlayersChar[1] + " name " + g.PlayerNames[1] + " players " + g.HowManyPlayers + " status " + Find<ModeDeathMatch>().Status);
		o.WriteLine("got " + string.Join("\n", got.Take(10)));
		sw.Restart();
		Frames(3000);
		o.WriteLine("3000 frames ms " + sw.ElapsedMilliseconds + " status " + Find<ModeDeathMatch>().Status + " texts " + string.Join("|", Texts));
		foreach (var l in EngineHost.Log.Take(200)) o.WriteLine(l);
	}
}
