/*
 * Declares two abstract bases whose virtual send methods all return true and do nothing else, so a
 * derived platform class needs to override only the sends it supports. Only
 * StatsControllerImplBase declares SendRichPresenceData.
 */
using UnityEngine;

/// <summary>
/// StatsControllerBase クラス
/// </summary>
public abstract class StatsControllerBase
{
	//プラットフォームごとの実装が必要な部分をオーバロードする為、定義
	public virtual bool SendGameProgress(float value){
		return true;
	}
	
	public virtual bool SendPlayCount(){
		return true;
	}
	
	public virtual bool SendEat4Ghosts(){
		return true;
	}
	
	public virtual bool SendScore(ulong score){
		return true;
	}
	
	public virtual bool SendPerfectChallenge(){
		return true;
	}
	
	public virtual bool SendCrush4Enemies(){
		return true;
	}
};

/// <summary>
/// StatsControllerImplBase クラス
/// もっとも大元のプラットフォーム依存クラス。
/// </summary>
public abstract class StatsControllerImplBase
{
	public virtual bool SendGameProgress( float value ) {
		return true;
	}
	
	public virtual bool SendPlayCount() {
		return true;
	}
	
	public virtual bool SendEat4Ghosts() {
		return true;
	}
	
	public virtual bool SendScore( ulong score ) {
		return true;
	}
	
	public virtual bool SendPerfectChallenge() {
		return true;
	}
	
	public virtual bool SendCrush4Enemies() {
		return true;
	}
	
	/// <summary>
	/// Like the other defaults, this reports success without sending anything.
	/// </summary>
	public virtual bool SendRichPresenceData( string presenceId ) {
		return true;
	}
}
