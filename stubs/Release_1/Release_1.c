/*
 * Stand-in for the native emulator library "Release_1" (the arcade board).
 * It runs no real game: it is a small arcade machine whose results come only
 * from what the caller feeds it (pad input, settings, save bytes).
 *
 *  - Wait screen until gameStart / roundselectGameStart (reset and
 *    startWaitScreen return to it).
 *  - While playing and not paused, each update() counts one frame.  A newly
 *    pressed fire bit (bit 8, PadDefine.Button.button1 = "Shot") scores
 *    POINTS_PER_SHOT.  round = start round + score / ROUND_STEP.  A life is lost
 *    every LIFE_FRAMES frames; when the lives run out the game ends
 *    (getPlayStatus 0, getLatestScore = that game's score) and the score goes
 *    into the high-score table.
 *  - Lives come from the "Lives" dip switch (DipswGalaga values 8..11 = 2..5
 *    lives); default 3.
 *  - Save memory (SaveData below): best round reached (0-based) and the top
 *    SCORE_COUNT scores, descending.
 *  - State (GameState below) saves/restores the running game.
 *  - Achievement k latches when round k+1 is reached in the current game.
 *  - Texture: 64x64 RGBA frame (colour per mode, round-progress bar, lives).
 *  - Sound: 48 kHz stereo; silence, or a square tone while the sound test plays.
 *  - Settings that reach the board (game settings, audio filter and reverb, the
 *    sound test) are printed as "[Release_1] ..." lines, as a board's log would.
 */
#include <stdint.h>
#include <string.h>
#include <stdio.h>

#define FIRE_BIT        ((uint64_t)1 << 8)   /* PadDefine.Button.button1 */
#define POINTS_PER_SHOT 100
#define ROUND_STEP      1000                 /* points per round */
#define LIFE_FRAMES     600                  /* a life is lost every 600 frames */
#define DEFAULT_LIVES   3
#define SCORE_COUNT     5
#define ACH_COUNT       64
#define SETTING_MAX     64
#define TEX_W           64
#define TEX_H           64
#define SOUND_FREQ      48000
#define SOUND_CHANNELS  2
#define SOUND_TESTS     16
#define STATE_MAGIC     0x54533152u          /* "R1ST" */

typedef struct { uint64_t _buttons; uint16_t _analogLX, _analogLY, _analogRX, _analogRY; } Pad;
typedef struct {
    uint32_t textureW, textureH;
    int32_t  format;                         /* 0 = R8G8B8A8 */
    int32_t  rectX, rectY, rectW, rectH;
    int32_t  rotate;
} TextureInfo;

typedef struct {                             /* save memory, 48 bytes */
    int32_t  best_round;                     /* 0-based */
    uint32_t reserved;
    uint64_t scores[SCORE_COUNT];            /* descending */
} SaveData;

typedef struct {                             /* the running game, 56 bytes */
    uint32_t magic;
    int32_t  playing;
    uint32_t frame;
    int32_t  lives;
    int32_t  start_round;
    int32_t  round;
    uint64_t score;
    uint64_t prev_buttons;
    uint64_t ach_done;                       /* achievements latched this game */
    int32_t  recorded;                       /* score already in the table */
    int32_t  pad;
} GameState;

static GameState g;
static SaveData  save;
static int       paused;
static uint64_t  buttons;
static uint64_t  ach_status;
static int32_t   select_round;
static int       settings[SETTING_MAX], setting_count;
static int       applied[SETTING_MAX], applied_count;
static int       lives_setting = DEFAULT_LIVES;
static int       sound_test = -1;
static uint32_t  sound_phase;
static int       audio_filter, reverb_on, reverb_gain, reverb_time, reverb_detune;

static void record_game(void)                /* put a finished game into the table */
{
    if (g.recorded || g.playing) return;
    g.recorded = 1;
    for (int i = 0; i < SCORE_COUNT; i++) {
        if (g.score > save.scores[i]) {
            memmove(&save.scores[i + 1], &save.scores[i], (SCORE_COUNT - 1 - i) * sizeof(uint64_t));
            save.scores[i] = g.score;
            break;
        }
    }
}

static void reach_round(void)                /* best round and achievements */
{
    if (!g.playing) return;
    if (g.round > save.best_round) save.best_round = g.round;
    for (int k = 0; k < ACH_COUNT && k < g.round; k++) {
        uint64_t bit = (uint64_t)1 << k;
        if (!(g.ach_done & bit)) { g.ach_done |= bit; ach_status |= bit; }
    }
}

static void say(const char *what, int value) { printf("[Release_1] %s %d\n", what, value); fflush(stdout); }

static int start_game(int32_t round)
{
    memset(&g, 0, sizeof g);
    g.magic = STATE_MAGIC;
    g.playing = 1;
    g.lives = lives_setting;
    g.start_round = g.round = round;
    g.prev_buttons = buttons;
    paused = 0;
    reach_round();
    say("game start at round", round + 1);
    return 1;
}

int CreateGameModule(void)
{
    memset(&g, 0, sizeof g); g.magic = STATE_MAGIC;
    memset(&save, 0, sizeof save);
    paused = 0; buttons = 0; ach_status = 0; select_round = 0;
    setting_count = applied_count = 0; lives_setting = DEFAULT_LIVES;
    sound_test = -1; sound_phase = 0;
    audio_filter = reverb_on = reverb_gain = reverb_time = reverb_detune = 0;
    return 1;
}
void ReleaseGameModule(void) {}
void reset(void)          { g.playing = 0; paused = 0; sound_test = -1; }
int  startWaitScreen(void) { g.playing = 0; paused = 0; return 1; }

void setInputData(const Pad *pad, uint32_t count) { buttons = (pad && count) ? pad[0]._buttons : 0; }

void update(void)
{
    uint64_t pressed = buttons & ~g.prev_buttons;
    g.prev_buttons = buttons;
    if (!g.playing || paused) return;
    g.frame++;
    if (pressed & FIRE_BIT) g.score += POINTS_PER_SHOT;
    g.round = g.start_round + (int32_t)(g.score / ROUND_STEP);
    reach_round();
    if (g.frame % LIFE_FRAMES == 0 && --g.lives <= 0) {
        g.lives = 0;
        g.playing = 0;
        record_game();
        say("game over, score", (int)g.score);
    }
}

void pause(int flag)             { paused = flag != 0; }
int  getPlayStatus(void)         { return g.playing; }
int  gameStart(uint32_t player)  { (void)player; return start_game(0); }
int  setStartRound(uint32_t player, uint32_t round)
{
    (void)player;
    int ok = (int64_t)round <= (int64_t)save.best_round;
    select_round = ok ? (int32_t)round : 0;
    return ok;
}
int  roundselectGameStart(uint32_t player) { (void)player; return start_game(select_round); }

void render(void) {}
void getTextureInfo(TextureInfo *info)
{
    info->textureW = TEX_W; info->textureH = TEX_H; info->format = 0;
    info->rectX = 0; info->rectY = 0; info->rectW = TEX_W; info->rectH = TEX_H;
    info->rotate = 0;
}
uint64_t getTextureSize(void) { return (uint64_t)TEX_W * TEX_H * 4; }
void getTexture(uint8_t *data)
{
    if (!data) return;
    /* wait screen: dark blue; playing: dark green; paused: grey */
    uint8_t bg[3] = { 0, 0, 96 };
    if (g.playing) { bg[0] = paused ? 64 : 0; bg[1] = paused ? 64 : 80; bg[2] = paused ? 64 : 0; }
    int bar = g.playing ? (int)(g.score % ROUND_STEP) * TEX_W / ROUND_STEP : 0;
    for (int y = 0; y < TEX_H; y++)
        for (int x = 0; x < TEX_W; x++) {
            uint8_t *p = data + ((size_t)y * TEX_W + x) * 4;
            int white = y < 4 && x < bar;                                   /* progress to next round */
            int red = g.playing && y >= TEX_H - 5 && y < TEX_H - 1 && x % 6 < 4 && x / 6 < g.lives; /* lives */
            p[0] = white || red ? 255 : bg[0];
            p[1] = white ? 255 : red ? 0 : bg[1];
            p[2] = white ? 255 : red ? 0 : bg[2];
            p[3] = 255;
        }
}

int getSoundFreq(void)         { return SOUND_FREQ; }
int getSoundChannelCount(void) { return SOUND_CHANNELS; }
/* The caller's buffer holds at least sampleCount * channels shorts
   (AudioController asks for 800 +- 8 frames into a 6400-float buffer). */
int getSoundWaveBuffer(uint64_t sampleCount, int16_t *buf)
{
    if (!buf) return 0;
    uint32_t period = sound_test >= 0 ? SOUND_FREQ / (220 + 55 * (uint32_t)sound_test) : 0;
    for (uint64_t i = 0; i < sampleCount; i++) {
        int16_t v = 0;
        if (period) { v = (sound_phase < period / 2) ? 4000 : -4000; sound_phase = (sound_phase + 1) % period; }
        for (int c = 0; c < SOUND_CHANNELS; c++) buf[i * SOUND_CHANNELS + c] = v;
    }
    return 1;
}
int  setAudioFilterByEnum(int no)   { audio_filter = no; say("audio filter", no); return 1; }
void setEnableReverbEffect(int on)  { reverb_on = on != 0; }
void setReverbGain(int gain_wet)    { reverb_gain = gain_wet; say("reverb gain", gain_wet); }
void setReverbTime(int time)        { reverb_time = time; say("reverb time", time); }
void setReverb_LR_Detune(int on)    { reverb_detune = on != 0; }
int  getSoundTestNum(void)          { return SOUND_TESTS; }
void setSoundTestPlay(int no)       { sound_test = (no >= 0 && no < SOUND_TESTS) ? no : -1; sound_phase = 0; say("sound test play", sound_test); }
void setSoundTestStop(void)         { if (sound_test >= 0) say("sound test stop", sound_test); sound_test = -1; }

uint32_t getFrameCount(void)   { return g.frame; }
float    getBuildVersion(void) { return 1.0f; }

uint64_t getStateSize(void) { return sizeof(GameState); }
int getStateData(uint8_t *dest)
{
    if (dest) memcpy(dest, &g, sizeof g);
    return g.playing;
}
int setStateData(const uint8_t *src)
{
    GameState s;
    if (!src) return 0;
    memcpy(&s, src, sizeof s);
    if (s.magic != STATE_MAGIC || !s.playing || s.lives <= 0) return 0;
    g = s;
    paused = 0;
    reach_round();
    return 1;
}

int  getAchievementStatus(uint32_t k)   { return k < ACH_COUNT && (ach_status >> k) & 1; }
void clearAchievementStatus(uint32_t k) { if (k < ACH_COUNT) ach_status &= ~((uint64_t)1 << k); }

void initGameSetting(void)        { setting_count = 0; }
void getGameSettingDefault(int *ptr) { (void)ptr; }   /* this board keeps no default list */
void getGameSettingCurrent(int *ptr) { if (ptr) memcpy(ptr, applied, applied_count * sizeof(int)); }
void addGameSetting(int setting)  { if (setting_count < SETTING_MAX) settings[setting_count++] = setting; }
void reflectGameSetting(void)
{
    memcpy(applied, settings, sizeof settings);
    applied_count = setting_count;
    printf("[Release_1] game settings");
    for (int i = 0; i < applied_count; i++) printf(" %d", applied[i]);
    printf("\n");
    fflush(stdout);
    lives_setting = DEFAULT_LIVES;
    for (int i = 0; i < applied_count; i++)
        if (applied[i] >= 8 && applied[i] <= 11) lives_setting = applied[i] - 6;  /* DipSW_Life_2..5 */
}

int      getArrivalRound(void)       { return save.best_round; }
uint64_t getLatestScore(int player)  { (void)player; return g.score; }

void     initSaveData(void)                   { memset(&save, 0, sizeof save); }
uint64_t getSaveDataSize(void)                { return sizeof(SaveData); }
void     setSaveDataMemory(const uint8_t *src) { if (src) memcpy(&save, src, sizeof save); }
void     getSaveDataMemory(uint8_t *ptr)      { if (ptr) memcpy(ptr, &save, sizeof save); }
int      updateSaveDataMemory(void)           { record_game(); reach_round(); return 1; }
