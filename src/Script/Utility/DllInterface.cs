/*
 * Wraps the native library Release_1 through P/Invoke: each public Access method forwards to one
 * native entry point, and a few add logic on top. AccessInput packs a key state into a pad array,
 * and AccessGetRenderingData copies the texture only when its size is non-zero. The audio path
 * turns native 16-bit samples into floats. Game settings reach the native side in a sequence of
 * init, one add per option, then reflect, which SetAllGameSettings, SetSoundTestStart and
 * SetSoundTestEnd build on. The class keeps no fields; all state lives in the native module.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class DllInterface
{
    /// <summary>
    /// Array parameters are passed to the native side without their length, except in setInputData
    /// and getSoundWaveBuffer, which take a count. Sizing each buffer is therefore up to the
    /// caller.
    /// </summary>
    [DllImport("Release_1")]	private static extern bool			CreateGameModule                ();
    [DllImport("Release_1")]	private static extern void			ReleaseGameModule				();
    [DllImport("Release_1")]	private static extern void			reset                           ();
    [DllImport("Release_1")]	private static extern void			setInputData                    (Pad[] pad,uint arrayCount);
    [DllImport("Release_1")]    private static extern void			update							();
    [DllImport("Release_1")]    private static extern void			pause							(bool pauseFlag);
    [DllImport("Release_1")]	private static extern bool			getPlayStatus					();
    [DllImport("Release_1")]    private static extern bool          startWaitScreen                 ();
    [DllImport("Release_1")]    private static extern bool          gameStart                       (uint player);
    [DllImport("Release_1")]    private static extern bool          setStartRound                   (uint player, uint round);
    [DllImport("Release_1")]    private static extern bool          roundselectGameStart            (uint player);
    [DllImport("Release_1")]    private static extern void			render                          ();
    [DllImport("Release_1")]    private static extern void	        getTextureInfo                  (ref TextureInfo info);
    [DllImport("Release_1")]	private static extern void			getTexture						(byte[] data);
    [DllImport("Release_1")]	private static extern ulong			getTextureSize                  ();
    [DllImport("Release_1")]    private static extern int			getSoundFreq					();
    [DllImport("Release_1")]    private static extern int			getSoundChannelCount            ();
    [DllImport("Release_1")]    private static extern bool			getSoundWaveBuffer				(ulong sampleCount,short[] pBuffer);
    [DllImport("Release_1")]    private static extern bool			setAudioFilterByEnum			(eAudioFilter no);
    [DllImport("Release_1")]    private static extern void			setEnableReverbEffect			(bool bEnable);
    [DllImport("Release_1")]    private static extern void			setReverbGain					(int gain_wet);
    [DllImport("Release_1")]    private static extern void			setReverbTime					(int time);
    [DllImport("Release_1")]    private static extern void			setReverb_LR_Detune				(bool bLRDetune);
    [DllImport("Release_1")]    private static extern int			getSoundTestNum					();
    [DllImport("Release_1")]    private static extern void			setSoundTestPlay				(int no);
    [DllImport("Release_1")]    private static extern void			setSoundTestStop				();
    [DllImport("Release_1")]    private static extern uint          getFrameCount                   ();
    [DllImport("Release_1")]    private static extern float         getBuildVersion                 ();
    [DllImport("Release_1")]    private static extern ulong         getStateSize                    ();
    [DllImport("Release_1")]    private static extern bool          setStateData                    (byte[] src);
    [DllImport("Release_1")]    private static extern bool          getStateData                    (byte[] dest);
    [DllImport("Release_1")]    private static extern bool          getAchievementStatus            (uint achievement_no);
    [DllImport("Release_1")]    private static extern void          clearAchievementStatus          (uint achievement_no);
    [DllImport("Release_1")]    private static extern void          initGameSetting                 ();
    [DllImport("Release_1")]    private static extern void			getGameSettingDefault			(int[] ptr);
    [DllImport("Release_1")]    private static extern void			getGameSettingCurrent			(int[] ptr);
    [DllImport("Release_1")]    private static extern void			addGameSetting					(int setting);
    [DllImport("Release_1")]    private static extern void			reflectGameSetting				();
	[DllImport("Release_1")]    private static extern int			getArrivalRound					();
    [DllImport("Release_1")]    private static extern ulong         getLatestScore                  (int player);

    [DllImport("Release_1")]    private static extern void			initSaveData					();
    [DllImport("Release_1")]    private static extern ulong			getSaveDataSize					();
    [DllImport("Release_1")]    private static extern void			setSaveDataMemory				(byte[] pointer);
    [DllImport("Release_1")]    private static extern void			getSaveDataMemory				(byte[] ptr);
    [DllImport("Release_1")]    private static extern bool			updateSaveDataMemory			();

    public static bool AccessInitialize()				{ return CreateGameModule();			}
    public static void AccessFinalize()					{ ReleaseGameModule();					}
    public static void AccessReset()					{ reset();								}
    public static void AccessInput(ulong keyState)      
    { 
        // A new two-element array is made on every call. Only pad 0 gets the key state, and a
        // count of 1 is passed with it.
        Pad[] pad       = new Pad[2]; 
        pad[0]._buttons = keyState; 
        
        setInputData(   pad, 1);
    }

    public static void AccessRun()						{ update();								}
    public static void AccessPause(bool pauseFlag)		{ pause(pauseFlag);						}
    public static bool AccessGetPlayStatus()			{ return getPlayStatus();				}
    public static bool AccessStartWaitScreen()          { return startWaitScreen();             }
    public static bool AccessGameStart(uint player)     { return gameStart(player);             }
    public static bool AccessSetStartRound(uint player, uint round) 
    { 
        return setStartRound(player, round);    
    }
    public static bool AccessRoundselectGameStart(uint player)
    {
        return roundselectGameStart(player);
    }

    public static void AccessRender()                   { render(); }
    public static void AccessGetRenderingData(byte[] data)
    {
        ulong textureSize = AccessGetTextureSize();
        // A size of 0 skips the copy and leaves data as it was.
        if (textureSize > 0)
        {
            getTexture(data);
        }
    }

    public static void AccessGetTextureInfo( ref TextureInfo info)
    {
        getTextureInfo( ref info);
    }

    public static ulong AccessGetTextureSize()          { return getTextureSize();}

    public static int		AccessGetSoundFreq()			    { return getSoundFreq();				}
    public static int		AccessGetSoundChannelCount()        { return getSoundChannelCount();        }
    public static int		AccessAudioDataS(short[] data ,int samples)		
    {
        // samples is cast to ulong, so a negative int arrives as a very large count.
        bool result = getSoundWaveBuffer((ulong)samples, data);
        if (result == false)
        {
            Debug.LogWarning(@"getSoundWaveBuffer failed");
        }
        // On success the requested count is returned as given; on failure it returns 0 after a
        // warning.
        return (result == false) ? 0 : samples;
    }
    public static bool		AccessSetAudioFilterByEnum		(eAudioFilter no)	{ return setAudioFilterByEnum(no);		}
    public static void		AccessSetEnableReverbEffect		(bool bEnable)		{ setEnableReverbEffect(bEnable);		}
    public static void		AccessSetReverbGain				(int gain_wet)		{ setReverbGain(gain_wet);				}
    public static void		AccessSetReverbTime				(int time)			{ setReverbTime(time);					}
    public static void		AccessSetReverb_LR_Detune		(bool bLRDetune)	{ setReverb_LR_Detune(bLRDetune);		}

    public static int		AccessGetSoundTestNum			()					{ return getSoundTestNum();				}
    public static void		AccessSetSoundTestPlay			(int no)			{ setSoundTestPlay(no);					}
    public static void		AccessSetSoundTestStop			()					{ setSoundTestStop();					}

    public static uint      AccessGetFrameCount             ()                  { return getFrameCount();               }
    public static float     AccessGetBuildVersion           ()                  { return getBuildVersion();             }
    public static ulong     AccessGetStateSize              ()                  { return getStateSize();                }               
    public static bool      AccessSetStateData              (byte[] src)        { return setStateData(src);             }
    public static bool      AccessGetStateData              (byte[] dest)       { return getStateData(dest);            }

    public static bool      AccessGetAchievementStatus      (uint achievement_no) { return getAchievementStatus(achievement_no); }
    public static void      AccessClearAchievementStatus    (uint achievement_no) { clearAchievementStatus(achievement_no); }

    public static void      AccessInitGameSetting           ()                  { initGameSetting(); }
    public static void		AccessGetGameSettingDefault		(int[] ptr)			{ getGameSettingDefault(ptr);   Debug.LogWarning("Do not use getGameSettingDefault()");}
    public static void      AccessGetGameSettingCurrent     (int[] ptr)         { getGameSettingCurrent(ptr); }
    public static void      AccessAddGameSetting	        (int setting)       { addGameSetting(setting); }
    public static void      AccessReflectGameSetting        ()                  { reflectGameSetting(); }
    public static int       AccessGetArrivalRound           ()                  { return getArrivalRound(); }

    public static ulong     AccessGetLatestScore            ()                  
    {
        int player = 0; // player 0 only
        return getLatestScore(player);
    }

    public static void      AccessInitSaveData				()                  { initSaveData();							}
    public static ulong     AccessGetSaveDataSize			()                  { return getSaveDataSize();				}
    public static void      AccessSetSaveDataMemory		    (byte[] pointer)    { setSaveDataMemory(pointer);				}
    public static void      AccessGetSaveDataMemory		    (byte[] ptr)        { getSaveDataMemory(ptr);				}
    public static bool      AccessUpdateSaveDataMemory		()                  { return updateSaveDataMemory();			}

    public static int       AccessGetDebugInfo              (int index)
    {  
        // index is ignored. The uint frame count is cast to int, so values above int.MaxValue come
        // out negative.
        return (int)getFrameCount();
    }
    

    public static int       requireAudioDataFWrap           ( float[] data , int samples)
    {
        // buf is sized to data.Length rather than samples, and the loop converts all of it.
        // Because a fresh short array is zero, any entry the native call does not write becomes
        // 0.0f.
        short[] buf     = new short[data.Length];
        int     length  = AccessAudioDataS( buf , samples );

        // 変換する
        for(int i = 0 ; i < buf.Length ; i++)
        {
            // Dividing by 32768 maps -32768 to -1.0 and 32767 to about 0.99997; for example, 16384
            // becomes 0.5.
            data[i] = ((float)buf[i]) / 32768.0f;
        }

        // Returns the count from AccessAudioDataS, either samples or 0, not data.Length.
        return length;
    }

    /// <summary>
    /// The result is passed back through out, so callers always receive a fully assigned struct.
    /// </summary>
    public static void  getTextureInfoWrap(out TextureInfo arg ) 
    {
        TextureInfo info;

        // TextureInfo is a struct declared without new, so every field must be assigned before it
        // can be passed by ref. Fields the native call does not write keep these values.
        info._format    = GT_TEXTURE_FORMAT.GT_TEXTURE_FORMAT_R8G8B8A8_UNORM;
        info._rotate    = 100;
        info._rectH     = 765;
        info._rectW     = 765;
        info._rectX     = 765;
        info._rectY     = 765;

        info._textureH  = 765;
        info._textureW  = 765;

        AccessGetTextureInfo(ref info);

        arg = info;
    }

    public static void      SetAllGameSettings              (int[] settings)
    {
        // Init runs first, then each option value is added in array order, then reflect. An empty
        // array still runs init and reflect.
        AccessInitGameSetting();
        foreach(int setting in settings)
        {
            AccessAddGameSetting(setting);
        }
        AccessReflectGameSetting();
    }

    public static void      SetSoundTestStart               (int swSelfTestScreenOff)
    {
        // A negative value skips the add and reflect, leaving only the reset and wait screen.
        // Unlike SetAllGameSettings, no init runs before the add.
        if(0 <= swSelfTestScreenOff)
        {
            AccessAddGameSetting(swSelfTestScreenOff);
            AccessReflectGameSetting();
        }

        AccessReset();
        AccessStartWaitScreen();
    }
    public static void      SetSoundTestEnd                 ()
    {
        // 設定を戻す
        SetAllGameSettings(DipswManager.GetDipswAll());
        AccessReset();
    }
}
