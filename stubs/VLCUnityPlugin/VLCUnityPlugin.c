/* Replacement for the native plugin VLCUnityPlugin, which the project does not hold: the functions that
 * VLCPlayerProvider imports, on Debian's libvlc, which decodes for real. Frames come out as RGB24, top row first. */
#include <vlc/vlc.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

typedef void (*video_received)(int index, int length, void *data);
typedef void (*log_received)(const char *message);

typedef struct
{
	int index, ok, muted, width, height;
	float volume, frameRate;
	double duration;
	libvlc_media_player_t *mp;
	unsigned char *buffer;
} player;

static libvlc_instance_t *vlc;
static player **players;
static int count;
static video_received onVideo;
static log_received onLog;

static void *lock(void *opaque, void **planes)
{
	*planes = ((player *)opaque)->buffer;
	return NULL;
}

static void display(void *opaque, void *picture)
{
	player *p = opaque;
	video_received cb = onVideo;
	if (cb)
		cb(p->index, p->width * p->height * 3, p->buffer);
}

static void logged(void *data, int level, const libvlc_log_t *ctx, const char *fmt, va_list args)
{
	char message[1024];
	log_received cb = onLog;
	if (level < LIBVLC_WARNING || !cb)
		return;
	vsnprintf(message, sizeof message, fmt, args);
	cb(message);
}

void SetVideoReceivedEvent(video_received cb) { onVideo = cb; }
void SetLogReceivedEvent(log_received cb) { onLog = cb; }

int CreatePlayer(void)
{
	static const char *args[] = { "--aout=adummy", "--no-video-title-show" };
	player *p = calloc(1, sizeof *p);
	if (!vlc)
	{
		vlc = libvlc_new(2, args);
		libvlc_log_set(vlc, logged, NULL);
	}
	p->index = count;
	p->volume = 1;
	p->mp = libvlc_media_player_new(vlc);
	libvlc_video_set_callbacks(p->mp, lock, NULL, display, p);
	players = realloc(players, (count + 1) * sizeof *players);
	players[count] = p;
	return count++;
}

void CloseMedia(int index)
{
	player *p = players[index];
	libvlc_media_player_stop(p->mp);
	libvlc_media_player_set_media(p->mp, NULL);
	p->ok = p->width = p->height = 0;
	p->duration = p->frameRate = 0;
}

void DestroyPlayer(int index)
{
	player *p = players[index];
	libvlc_media_player_stop(p->mp);
	libvlc_media_player_release(p->mp);
	free(p->buffer);
	free(p);
}

int OpenMedia(int index, const char *path)
{
	player *p = players[index];
	libvlc_media_t *m = libvlc_media_new_path(vlc, path);
	libvlc_media_track_t **tracks;
	unsigned n;
	CloseMedia(index);
	libvlc_media_parse_with_options(m, libvlc_media_parse_local, 5000);
	for (int i = 0; i < 600 && libvlc_media_get_parsed_status(m) == 0; i++)
		usleep(10000);
	n = libvlc_media_tracks_get(m, &tracks);
	for (unsigned i = 0; i < n; i++)
		if (tracks[i]->i_type == libvlc_track_video && !p->ok)
		{
			libvlc_video_track_t *v = tracks[i]->video;
			p->ok = v->i_width > 0 && v->i_height > 0;
			p->width = v->i_width;
			p->height = v->i_height;
			p->frameRate = v->i_frame_rate_den ? (float)v->i_frame_rate_num / v->i_frame_rate_den : 0;
		}
	libvlc_media_tracks_release(tracks, n);
	if (p->ok)
	{
		p->duration = libvlc_media_get_duration(m) / 1000.0;
		p->buffer = realloc(p->buffer, p->width * p->height * 3);
		libvlc_video_set_format(p->mp, "RV24", p->width, p->height, p->width * 3);
		libvlc_media_player_set_media(p->mp, m);
	}
	else if (onLog)
	{
		char message[1100];
		snprintf(message, sizeof message, "VLCUnityPlugin: cannot open %s", path);
		onLog(message);
	}
	libvlc_media_release(m);
	return p->ok;
}

void Play(int index) { libvlc_media_player_play(players[index]->mp); }
void Pause(int index) { libvlc_media_player_set_pause(players[index]->mp, 1); }
void Stop(int index) { libvlc_media_player_stop(players[index]->mp); }

static libvlc_state_t state(int index) { return libvlc_media_player_get_state(players[index]->mp); }
int IsPlaying(int index) { return state(index) == libvlc_Playing; }
int IsPaused(int index) { return state(index) == libvlc_Paused; }
int IsStopped(int index) { return state(index) == libvlc_Stopped || state(index) == libvlc_NothingSpecial; }
int IsFinished(int index) { return state(index) == libvlc_Ended; }

int HasMetadata(int index) { return players[index]->ok; }
int CanPlay(int index) { return players[index]->ok; }
int GetImageWidth(int index) { return players[index]->width; }
int GetImageHeight(int index) { return players[index]->height; }
float GetFrameRate(int index) { return players[index]->frameRate; }
double GetDuration(int index) { return players[index]->duration; }

double GetCurrentTime(int index)
{
	libvlc_time_t ms = libvlc_media_player_get_time(players[index]->mp);
	return ms > 0 ? ms / 1000.0 : 0;
}

void Seek(int index, double time) { libvlc_media_player_set_time(players[index]->mp, (libvlc_time_t)(time * 1000)); }
void SetPlaybackRate(int index, float rate) { libvlc_media_player_set_rate(players[index]->mp, rate); }
float GetPlaybackRate(int index) { return libvlc_media_player_get_rate(players[index]->mp); }

void SetVolume(int index, float volume)
{
	players[index]->volume = volume;
	libvlc_audio_set_volume(players[index]->mp, (int)(volume * 100));
}

float GetVolume(int index) { return players[index]->volume; }

void SetMuted(int index, int muted)
{
	players[index]->muted = muted;
	libvlc_audio_set_mute(players[index]->mp, muted);
}

int IsMuted(int index) { return players[index]->muted; }
