using System;
using UnityEngine;
using Xunit;
namespace Game.Tests
{
	public class EnemyScratch
	{
		[Theory]
		[InlineData(typeof(BombEnemyCtrl))]
		[InlineData(typeof(ShieldEnemyCtrl))]
		[InlineData(typeof(MagicEnemyCtrl01))]
		[InlineData(typeof(WildEnemyCtrl))]
		[InlineData(typeof(ShooterEnemyCtrl))]
		[InlineData(typeof(OctopusEnemyCtrl))]
		[InlineData(typeof(BigEnemyCtrl))]
		[InlineData(typeof(BigZombieEnemyCtrl))]
		[InlineData(typeof(GhostEnemyCtrl))]
		[InlineData(typeof(MaggotEnemyCtrl))]
		[InlineData(typeof(SpiderEnemyCtrl))]
		[InlineData(typeof(SlimeBossEnemyCtrl))]
		[InlineData(typeof(EnemyCtrl))]
		public void Smoke(Type t)
		{
			var m = typeof(EnemyTests).GetMethod("SmokeRun", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).MakeGenericMethod(t);
			m.Invoke(null, null);
		}
	}
}
