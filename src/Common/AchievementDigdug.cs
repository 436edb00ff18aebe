/*
 * Numbers achievements in declaration order: the first is 0 and each entry after it is one higher,
 * so the values run from 0 to 19. Inserting, removing or reordering an entry shifts the number of
 * every entry after it.
 */
using UnityEngine;

public enum AchievementDigdug : uint
{
	/// <summary>
	/// The explicit zero anchors the numbering, and every later entry takes its value from its
	/// position.
	/// </summary>
	ACHIEVEMENT_ROCK_PRESS_TWO = 0,        //指定ステージから落石2回
	ACHIEVEMENT_ROCK_PRESS_FOUR,           //指定ステージから落石3回
	ACHIEVEMENT_DIG_ALL_GROUND,            //プレイ中に地面を完全に掘りきる 
	ACHIEVEMENT_VEGITABLE_NINJIN400,       //指定ステージでにんじん取る
	ACHIEVEMENT_VEGITABLE_KABU600,         //指定ステージでかぶ取る
	ACHIEVEMENT_VEGITABLE_KINOKO800,       //指定ステージできのこ取る
	ACHIEVEMENT_VEGITABLE_KYUURI1000,      //指定ステージでキュウリ取る
	ACHIEVEMENT_VEGITABLE_NASU2000,        //指定ステージでなす取る
	ACHIEVEMENT_VEGITABLE_PIIMAN3000,      //指定ステージでﾋﾟｰﾏﾝ取る
	ACHIEVEMENT_VEGITABLE_TOMATO4000,      //指定ステージでトマト取る
	ACHIEVEMENT_VEGITABLE_SUIKA6000,       //指定ステージでスイカ取る
	ACHIEVEMENT_VEGITABLE_PINEAPPLE8000,   //指定ステージでパインアップル取る
	ACHIEVEMENT_DEFEAT_ENEMY_ON_GROUND,    //ステージ内の任意の場所で撃破する 
	ACHIEVEMENT_100_ENEMIES_AREKILLED,     //プレイ中に100匹の敵を撃破する 
	ACHIEVEMENT_DIG_1000METERS,            //プレイ中に1000メートル掘る 
	ACHIEVEMENT_STAGE1_CLEAR,              //ステージ1クリア 
	ACHIEVEMENT_STAGE2_CLEAR,              //ステージ2クリア 
	ACHIEVEMENT_NODIGGING_CLEAR,           //指定ステージを掘らずにクリア 
	ACHIEVEMENT_ENEMY_SLIP_THROUGH,        //指定ステージで敵を掘りで通過する
	ACHIEVEMENT_NO_PUKUPUKUPON_CLEAR,      //指定ステージをプクプク状態にならずクリア
};
