/*
 * Declares serializable enums for enemy magic, level-clear counting, per-device screen presets,
 * bag items and treasures, each numbered from zero in declaration order.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum enemyMagicType{
	ice,death,other
}

//通关时敌人计算类型
[System.Serializable]
public enum countType{
	enemyCount,totleCount,killCount
}

//游戏场景画面优化选择,根据机型分级
[System.Serializable]
public enum screenRatioType_Game{
	/// <summary>
	/// The Game, Map and Title presets list devices in the same order, so equal integer values line
	/// up across all three.
	/// </summary>
	iphone,iphonex,ipad
}

//地图场景画面优化选择,根据机型分级
[System.Serializable]
public enum screenRatioType_Map{
	iphone,iphonex,ipad
}


//标题主菜单画面优化选择,根据机型分级
[System.Serializable]
public enum screenRatioType_Title{
	iphone,iphonex,ipad
}

[System.Serializable]
public enum bagItemtype{
	HealthPotion,MagicPotion,SpeedPotion,Bomb,PhoenixFeather
}

[System.Serializable]
public enum treasureType{
	Fire,Ice,Electric,Posion,Boomerang,Trues
}
