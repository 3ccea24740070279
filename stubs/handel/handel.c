/* Stand-in for the board library handel.dll (built as libhandel.so) and for the boards it drives.
 * It reads the .ini the program loads, plays the board named by module_type (udxp, xmap, mercury,
 * stj, dxpx10p, falconxn), keeps acquisition values and DSP parameters per channel, and computes
 * spectra, statistics, traces, baselines, mapping buffers, bias scans and characterization pulses
 * from its own state, wall-clock time and a seeded random source. It also answers the network
 * boards' discovery datagram as the falconxn board it can play would (see the end of this file). */
#define _DEFAULT_SOURCE
#include <arpa/inet.h>
#include <ctype.h>
#include <limits.h>
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define MAXSYM 200

/* ---- error codes ---------------------------------------------------------------------------- */
enum {
	OK = 0, E_OPEN_FILE = 1, E_NOT_ACTIVE = 11, E_INI = 20, E_NO_INIT = 30, E_NO_SYSTEM = 31,
	E_BAD_CHAN = 300, E_NULL = 301, E_BAD_NAME = 306, E_NOT_FOUND = 321, E_BAD_VALUE = 330,
	E_NO_ALIAS = 340, E_NOSUPPORT = 603, E_UNKNOWN = 604, E_TIMEOUT = 610, E_NO_SPECTRUM = 691,
	E_FIRMWARE = 700, E_RUNNING = 710
};

static const struct { int code; const char *text; } error_texts[] = {
	{ OK, "Success" },
	{ E_OPEN_FILE, "Unable to open the file" },
	{ E_NOT_ACTIVE, "No mapping run is active on this channel" },
	{ E_INI, "Error in the configuration file" },
	{ E_NO_INIT, "No configuration loaded: call Init first" },
	{ E_NO_SYSTEM, "System not started: call StartSystem first" },
	{ E_BAD_CHAN, "Invalid detector channel" },
	{ E_NULL, "Null argument" },
	{ E_BAD_NAME, "Unknown or unsupported name" },
	{ E_NOT_FOUND, "Value not found" },
	{ E_BAD_VALUE, "Value out of range" },
	{ E_NO_ALIAS, "Unknown alias" },
	{ E_NOSUPPORT, "Value not supported by this board" },
	{ E_UNKNOWN, "Unknown value" },
	{ E_TIMEOUT, "Timeout waiting for the trace" },
	{ E_NO_SPECTRUM, "No spectrum available" },
	{ E_FIRMWARE, "Firmware file not found" },
	{ E_RUNNING, "Operation not allowed while a run is active" },
};

/* ---- logging ---------------------------------------------------------------------------------- */
static FILE *log_file;
static int log_level = 4, log_suppressed;

static void lg(int level, const char *fn, const char *fmt, ...)
{
	static const char *names[] = { "", "ERROR", "WARNING", "INFO", "DEBUG" };
	if (log_file == NULL || log_suppressed || level > log_level) return;
	time_t t = time(NULL);
	struct tm tm;
	localtime_r(&t, &tm);
	char stamp[32];
	strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", &tm);
	fprintf(log_file, "[%-7s] %s, %s: ", names[level < 1 ? 1 : level > 4 ? 4 : level], stamp, fn);
	va_list ap;
	va_start(ap, fmt);
	vfprintf(log_file, fmt, ap);
	va_end(ap);
	fputc('\n', log_file);
	fflush(log_file);
}

static int fail(const char *fn, int code, const char *what)
{
	for (size_t i = 0; i < sizeof error_texts / sizeof error_texts[0]; i++)
		if (error_texts[i].code == code)
			lg(1, fn, "%s (%s), error %d", error_texts[i].text, what ? what : "", code);
	return code;
}

/* ---- random source and clock ----------------------------------------------------------------- */
static uint64_t rng = 0x2545F4914F6CDD1DULL;

static double urand(void)
{
	rng ^= rng >> 12; rng ^= rng << 25; rng ^= rng >> 27;
	return ((rng * 0x2545F4914F6CDD1DULL) >> 11) * (1.0 / 9007199254740992.0);
}

static double grand(void)
{
	double u = urand(), v = urand();
	return sqrt(-2.0 * log(u + 1e-300)) * cos(2.0 * M_PI * v);
}

static double poisson(double mean)
{
	if (mean <= 0) return 0;
	if (mean > 40) { double x = floor(mean + sqrt(mean) * grand() + 0.5); return x < 0 ? 0 : x; }
	double l = exp(-mean), p = 1.0;
	int k = 0;
	do { k++; p *= urand(); } while (p > l);
	return k - 1;
}

static double now_s(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec + ts.tv_nsec * 1e-9;
}

/* File names may come with Windows separators (the program runs with MONO_IOMAP=all, which maps
 * them for managed code only). */
static const char *native_path(const char *name)
{
	static char buf[4][2048];
	static int next;
	char *out = buf[next++ & 3];
	snprintf(out, sizeof buf[0], "%s", name);
	for (char *p = out; *p; p++) if (*p == '\\') *p = '/';
	return out;
}

/* ---- the .ini: sections of START/END blocks of key = value ---------------------------------- */
typedef struct { char *key, *val; } kv_t;
typedef struct { kv_t *kv; int n; } block_t;
typedef struct { block_t *b; int n; kv_t *loose; int nloose; } section_t;
enum { S_DET, S_FW, S_DEF, S_MOD, S_COUNT };
static const char *section_names[S_COUNT] = {
	"detector definitions", "firmware definitions", "default definitions", "module definitions" };

static section_t sec[S_COUNT];
static char ini_dir[1024];

static char *trim(char *s)
{
	while (isspace((unsigned char)*s)) s++;
	char *e = s + strlen(s);
	while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
	return s;
}

static const char *bget(const block_t *b, const char *key)
{
	for (int i = 0; b && i < b->n; i++)
		if (strcmp(b->kv[i].key, key) == 0) return b->kv[i].val;
	return NULL;
}

static void kv_add(kv_t **arr, int *n, const char *key, const char *val)
{
	*arr = realloc(*arr, (*n + 1) * sizeof(kv_t));
	(*arr)[*n].key = strdup(key);
	(*arr)[*n].val = strdup(val);
	(*n)++;
}

static void bset(block_t *b, const char *key, const char *val)
{
	for (int i = 0; i < b->n; i++)
		if (strcmp(b->kv[i].key, key) == 0) { free(b->kv[i].val); b->kv[i].val = strdup(val); return; }
	kv_add(&b->kv, &b->n, key, val);
}

static block_t *find_block(int s, const char *alias)
{
	for (int i = 0; alias && i < sec[s].n; i++) {
		const char *a = bget(&sec[s].b[i], "alias");
		if (a && strcmp(a, alias) == 0) return &sec[s].b[i];
	}
	return NULL;
}

static void free_ini(void)
{
	for (int s = 0; s < S_COUNT; s++) {
		for (int i = 0; i < sec[s].n; i++) {
			for (int k = 0; k < sec[s].b[i].n; k++) { free(sec[s].b[i].kv[k].key); free(sec[s].b[i].kv[k].val); }
			free(sec[s].b[i].kv);
		}
		for (int k = 0; k < sec[s].nloose; k++) { free(sec[s].loose[k].key); free(sec[s].loose[k].val); }
		free(sec[s].b);
		free(sec[s].loose);
		memset(&sec[s], 0, sizeof sec[s]);
	}
}

static int read_ini(const char *file)
{
	FILE *f = fopen(native_path(file), "r");
	if (f == NULL) return E_OPEN_FILE;
	char line[2048];
	int cur = -1;
	block_t *blk = NULL;
	int rc = OK, lineno = 0;
	while (fgets(line, sizeof line, f)) {
		lineno++;
		char *s = trim(line);
		if (*s == 0 || *s == '*') continue;
		if (*s == '[') {
			char *e = strchr(s, ']');
			if (e == NULL) { rc = E_INI; break; }
			*e = 0;
			cur = -1;
			for (int i = 0; i < S_COUNT; i++)
				if (strcmp(trim(s + 1), section_names[i]) == 0) cur = i;
			if (cur < 0) { lg(1, "quaronixInit", "unknown section [%s] at line %d", s + 1, lineno); rc = E_INI; break; }
			blk = NULL;
			continue;
		}
		if (strncmp(s, "START", 5) == 0 && cur >= 0) {
			sec[cur].b = realloc(sec[cur].b, (sec[cur].n + 1) * sizeof(block_t));
			blk = &sec[cur].b[sec[cur].n++];
			blk->kv = NULL;
			blk->n = 0;
			continue;
		}
		if (strncmp(s, "END", 3) == 0) { blk = NULL; continue; }
		char *eq = strchr(s, '=');
		if (eq == NULL || cur < 0) { lg(1, "quaronixInit", "line %d is not key = value: %s", lineno, s); rc = E_INI; break; }
		*eq = 0;
		char *key = trim(s), *val = trim(eq + 1);
		if (blk) kv_add(&blk->kv, &blk->n, key, val);
		else kv_add(&sec[cur].loose, &sec[cur].nloose, key, val);
	}
	fclose(f);
	return rc;
}

/* ---- boards ----------------------------------------------------------------------------------- */
enum { B_DXPX10P, B_MERCURY, B_STJ, B_UDXP, B_UDXPS, B_XMAP, B_FALCONXN };
static const char *board_names[] = { "dxpx10p", "mercury", "stj", "udxp", "udxps", "xmap", "falconxn" };
static int board = -1;

typedef struct { const char *name; double value; } def_t;

/* Acquisition values each board reports at start, before the .ini's defaults are applied. */
static const def_t defs_common[] = {
	{ "preset_type", 0 }, { "preset_value", 0 }, { "number_mca_channels", 2048 }, { "mca_bin_width", 10.0 },
	{ "calibration_energy", 5900.0 }, { "mapping_mode", 0 }, { "number_of_scas", 0 }, { NULL, 0 } };
static const def_t defs_xmap[] = {
	{ "peaking_time", 4.0 }, { "minimum_gap_time", 0.06 }, { "gap_time", 0.06 }, { "trigger_peaking_time", 0.2 },
	{ "trigger_gap_time", 0.0 }, { "trigger_threshold", 1.0 }, { "baseline_threshold", 1.0 },
	{ "energy_threshold", 0.0 }, { "maxwidth", 1.0 }, { "baseline_average", 64 }, { "enable_baseline_cut", 1 },
	{ "baseline_cut", 5.0 }, { "dynamic_range", 47200.0 }, { "mca_low_limit", 0 }, { "peak_mode", 0 },
	{ "preamp_type", 0 }, { "input_logic_polarity", 0 }, { "gate_ignore", 0 }, { "sync_count", 0 },
	{ "pixel_advance_mode", 0 }, { "num_map_pixels", 0 }, { "num_map_pixels_per_buffer", 16 },
	{ "gate_master", 0 }, { "sync_master", 0 }, { "lbus_master", 0 }, { NULL, 0 } };
static const def_t defs_mercury[] = {
	{ "peaking_time", 4.0 }, { "minimum_gap_time", 0.06 }, { "gap_time", 0.06 }, { "trigger_peaking_time", 0.2 },
	{ "trigger_gap_time", 0.0 }, { "trigger_threshold", 1.0 }, { "baseline_threshold", 1.0 },
	{ "energy_threshold", 0.0 }, { "maxwidth", 1.0 }, { "baseline_average", 64 }, { "enable_baseline_cut", 1 },
	{ "baseline_cut", 5.0 }, { "dynamic_range", 47200.0 }, { "mca_low_limit", 0 }, { "peak_mode", 0 },
	{ "temp_correction", 0 }, { "input_logic_polarity", 0 }, { "gate_ignore", 0 }, { "sync_count", 0 },
	{ "pixel_advance_mode", 0 }, { "num_map_pixels", 0 }, { "num_map_pixels_per_buffer", 16 },
	{ "gate_master", 0 }, { "sync_master", 0 }, { "lbus_master", 0 }, { NULL, 0 } };
static const def_t defs_stj[] = {
	{ "peaking_time", 2.0 }, { "minimum_gap_time", 0.06 }, { "gap_time", 0.06 }, { "trigger_peaking_time", 0.1 },
	{ "trigger_gap_time", 0.0 }, { "trigger_threshold", 1.0 }, { "energy_threshold", 0.0 }, { "maxwidth", 1.0 },
	{ "baseline_average", 64 }, { "dynamic_range", 47200.0 }, { "mca_low_limit", 0 }, { "digital_gain", 1.0 },
	{ "trace_trigger_enable", 0 }, { "trace_trigger_type", 0 }, { "trace_trigger_position", 1 },
	{ "bias_scan_steps", 256 }, { "bias_scan_step_size", 8 }, { "bias_scan_start_offset", -1024 },
	{ "bias_scan_wait_time", 10 }, { "bias_set_dac", 0 }, { "bias_dac_zero", 0 }, { "bias_dac_set_zero", 0 },
	{ "bias_dac_enable", 1 },
	{ "pmt_trigger_mode", 0 }, { "pmt_dynode_threshold", 100 }, { "pmt_dynode_sum_threshold", 200 },
	{ "pmt_multiplicity_requirement", 1 }, { "pmt_multiplicity_length", 4 }, { "input_logic_polarity", 0 },
	{ "gate_ignore", 0 }, { "pixel_advance_mode", 0 }, { "num_map_pixels", 0 },
	{ "num_map_pixels_per_buffer", 16 }, { "gate_master", 0 }, { "sync_master", 0 }, { "lbus_master", 0 },
	{ NULL, 0 } };
static const def_t defs_dxpx10p[] = {
	{ "peaking_time", 4.0 }, { "minimum_gap_time", 0.15 }, { "actual_gap_time", 0.15 },
	{ "trigger_peaking_time", 0.2 }, { "trigger_gap_time", 0.0 }, { "trigger_threshold", 1.0 },
	{ "baseline_threshold", 1.0 }, { "energy_threshold", 0.0 }, { "maxwidth", 1.0 }, { "adc_percent_rule", 5.0 },
	{ "baseline_factor", 2 }, { "peaksam_offset", 0.05 }, { "peakint_offset", 0.0 }, { "mca_low_limit", 0 },
	{ "enable_gate", 0 }, { NULL, 0 } };
static const def_t defs_udxp[] = {
	{ "fippi", 1 }, { "parset", 2 }, { "genset", 0 }, { "peaking_time", 1.6 }, { "gain", 5.0 }, { "gain_trim", 1.0 },
	{ "baseline_threshold", 20 }, { "trigger_threshold", 40 }, { "energy_threshold", 0 }, { "baseline_length", 64 },
	{ "clock_speed", 40.0 }, { "max_width", 1.0 }, { "trigger_peak_time", 0.1 }, { "energy_gap_time", 0.2 },
	{ "peaksam_offset", 0.05 }, { "peakint_offset", 0.0 }, { "dynamic_range", 20000.0 },
	{ "trace_trigger_type", 0 }, { "trace_trigger_position", 1 }, { "auto_adjust_offset", 0 }, { NULL, 0 } };
static const def_t defs_falconxn[] = {
	{ "number_mca_channels", 4096 }, { "peaking_time", 1.0 }, { "analog_gain", 1.0 }, { "analog_offset", 0.0 },
	{ "termination", 1 }, { "attenuation", 0 }, { "coupling", 1 }, { "decay_time", 1 }, { "dc_offset", 0.0 },
	{ "auto_dc_offset", 1 }, { "detection_threshold", 0.5 }, { "min_pulse_pair_separation", 25 },
	{ "detection_filter", 2 }, { "risetime_optimization", 100 }, { "scale_factor", 2.0 }, { "clock_speed", 250.0 },
	{ "reset_blanking_enable", 1 }, { "reset_blanking_threshold", -0.05 }, { "reset_blanking_presamples", 50 },
	{ "reset_blanking_postsamples", 50 }, { "adc_trace_decimation", 1 }, { "input_logic_polarity", 0 },
	{ "gate_ignore", 0 }, { "sync_count", 0 }, { "pixel_advance_mode", 0 }, { "num_map_pixels", 0 },
	{ "num_map_pixels_per_buffer", 16 }, { NULL, 0 } };

/* DSP parameters each board reports; SLOWLEN and friends follow the acquisition values. */
static const def_t params_common[] = {
	{ "CODEREV", 0x0301 }, { "CODEVAR", 0 }, { "DECIMATION", 0 }, { "SLOWLEN", 20 }, { "SLOWGAP", 3 },
	{ "PEAKINT", 23 }, { "PEAKSAM", 21 }, { "FASTLEN", 4 }, { "FASTGAP", 0 }, { "THRESHOLD", 40 },
	{ "SLOWTHRESH", 0 }, { "MAXWIDTH", 20 }, { "BASELEN", 1024 }, { "BASEBINNING", 3 }, { "BLCUT", 800 },
	{ "BLFILTER", 64 }, { "MCALIMLO", 0 }, { "MCALIMHI", 2048 }, { "RUNTYPE", 0 }, { "RUNERROR", 0 },
	{ "BUSY", 0 }, { NULL, 0 } };
static const def_t params_stj[] = {
	{ "AMREV", 0x21 }, { "AMCTRL", 1 }, { "AMRELAY", 0 }, { "PULSERENA", 0 }, { "PULSERATE", 100 },
	{ "PULSEWAIT", 10 }, { "PULSERINV", 0 }, { "PULSEGAIN", 8 }, { "BANK0ADCGAIN", 11 }, { "BANK1ADCGAIN", 11 },
	{ "BANK2ADCGAIN", 11 }, { "BANK3ADCGAIN", 11 }, { "SETOFFADC", 2048 }, { NULL, 0 } };
static const def_t params_udxp[] = { { "SETOFFADC", 2048 }, { NULL, 0 } };

/* Trace types (lower case, '_' for ' ') a board accepts besides adc_trace. */
static const char *traces_xmap[] = { "baseline_history", "trigger_filter", "baseline_filter", "energy_filter",
	"baseline_samples", "energy_samples", NULL };
static const char *traces_stj[] = { "adc_average", "fast_filter", "baseline_samples", "baseline_average",
	"subtracted_baseline_samples", "scaled_baseline_samples", "variance", "raw_energy", "subtracted_raw_energy",
	"scaled_energy", NULL };
static const char *traces_udxp[] = { "adc_average", "fast_filter", "raw_intermediate_filter", "baseline_samples",
	"baseline_average", "scaled_intermediate_filter", "raw_slow_filter", "scaled_slow_filter", NULL };

/* udxp FiPPIs: peaking time choices per FiPPI (decimation 0, 2, 4). */
#define UDXP_FIPPIS 3
#define UDXP_PTS 5
static const double udxp_pts[UDXP_FIPPIS][UDXP_PTS] = {
	{ 0.10, 0.20, 0.40, 0.70, 1.00 }, { 0.40, 0.80, 1.60, 2.80, 4.00 }, { 1.60, 3.20, 6.40, 11.20, 16.00 } };

/* ---- channels and modules --------------------------------------------------------------------- */
typedef struct { char *name; double v; } acq_t;
typedef struct { char *name; uint16_t v; } par_t;

typedef struct {
	int alias, module, modchan, detchan;
	acq_t *acq; int nacq;
	par_t *par; int npar;
	double k, rate, det_gain;
	int rc;   /* RC feedback preamp (else reset) */
	uint32_t *mca; int mca_len;
	double realtime, tlive, elive, triggers, events, underflows, overflows, base_events;
	int active; double last;
	uint32_t *trace; int trace_len;
	int32_t *hist; int hist_len;
	double dc_offset;
	int detc_state; double detc_start;   /* 0 idle, 1 running, 2 done, 3 stopped */
	int scan_active, scan_pts; double scan_start;
} chan_t;

typedef struct {
	char alias[MAXSYM];
	block_t *blk;
	int first, nch;
	int mapping;   /* mapping run active */
} module_t;

/* A mapping unit: channels that share a pair of buffers (a module, or one falconxn channel). */
typedef struct {
	int module, first, nch, mode;
	uint16_t *buf[2]; int cap[2], len[2], pixels[2], full[2], startpix[2], bufnum;
	int cur, pixel, ppb, pixel_words, records;
	double pixel_start, last;
} unit_t;

static chan_t *chans; static int nchans;
static module_t *mods; static int nmods;
static unit_t *units; static int nunits;
static int inited, started, run_number;
static pthread_mutex_t mtx = PTHREAD_MUTEX_INITIALIZER;

static chan_t *chan_by_alias(int alias)
{
	for (int i = 0; i < nchans; i++)
		if (chans[i].alias == alias) return &chans[i];
	return NULL;
}

static int acq_find(chan_t *c, const char *name)
{
	for (int i = 0; i < c->nacq; i++)
		if (strcmp(c->acq[i].name, name) == 0) return i;
	return -1;
}

static int acq_has(chan_t *c, const char *name) { return acq_find(c, name) >= 0; }

static double acq(chan_t *c, const char *name, double dflt)
{
	int i = acq_find(c, name);
	return i < 0 ? dflt : c->acq[i].v;
}

static void acq_set(chan_t *c, const char *name, double v)
{
	int i = acq_find(c, name);
	if (i >= 0) { c->acq[i].v = v; return; }
	c->acq = realloc(c->acq, (c->nacq + 1) * sizeof(acq_t));
	c->acq[c->nacq].name = strdup(name);
	c->acq[c->nacq].v = v;
	c->nacq++;
}

/* The digital offset that cancels the analog offset, as calc_dc_offset finds it; the board applies it. */
static void calc_dc_offset(chan_t *c)
{
	c->dc_offset = -acq(c, "analog_offset", 0) / 4096.0 + 0.002 * grand();
	acq_set(c, "dc_offset", c->dc_offset);
}

static int par_find(chan_t *c, const char *name)
{
	for (int i = 0; i < c->npar; i++)
		if (strcmp(c->par[i].name, name) == 0) return i;
	return -1;
}

static void par_set(chan_t *c, const char *name, double v)
{
	uint16_t u = (uint16_t)(v < 0 ? 0 : v > 65535 ? 65535 : v);
	int i = par_find(c, name);
	if (i >= 0) { c->par[i].v = u; return; }
	c->par = realloc(c->par, (c->npar + 1) * sizeof(par_t));
	c->par[c->npar].name = strdup(name);
	c->par[c->npar].v = u;
	c->npar++;
}

static double par(chan_t *c, const char *name, double dflt)
{
	int i = par_find(c, name);
	return i < 0 ? dflt : c->par[i].v;
}

static int is_udxp(void) { return board == B_UDXP || board == B_UDXPS; }
static int has_clock_speed(void) { return is_udxp() || board == B_FALCONXN; }
static int wait_scaled(void) { return board == B_STJ || board == B_XMAP || board == B_MERCURY; }

/* Recompute what the board derives from the acquisition values: filter lengths in clock ticks, the
 * gap time it actually uses and the MCA's upper limit; all of it (set NULL) or what follows from the
 * value set, so a DSP parameter written since keeps its value until a value it follows is set. */
static void derive(chan_t *c, const char *set)
{
	static const char *from[] = { "clock_speed", "fippi", "parset", "peaking_time", "minimum_gap_time", "gap_time",
		"energy_gap_time", "peaksam_offset", "peakint_offset", "peak_sample_offset", "peak_interval_offset", NULL };
	const char **follows = from;
	if (set == NULL || !strcmp(set, "number_mca_channels")) par_set(c, "MCALIMHI", acq(c, "number_mca_channels", 2048));
	while (set && *follows && strncmp(set, *follows, strlen(*follows))) follows++;
	if (set && *follows == NULL) return;
	double clk = has_clock_speed() ? acq(c, "clock_speed", 40.0) : par(c, "SYSMICROSEC", 50);
	if (clk <= 0) clk = 40.0;
	if (is_udxp()) {
		int f = (int)acq(c, "fippi", 0), p = (int)acq(c, "parset", 0);
		if (f >= 0 && f < UDXP_FIPPIS && p >= 0 && p < UDXP_PTS) acq_set(c, "peaking_time", udxp_pts[f][p]);
	}
	double pt = acq(c, "peaking_time", 1.0);
	int dec = 0;
	if (is_udxp()) dec = 2 * (int)acq(c, "fippi", 0);
	else if (board != B_FALCONXN)
		while (pt * clk / (1 << dec) > 64 && dec < 6) dec += 2;
	double tick = (1 << dec) / clk;
	int slowlen = (int)floor(pt / tick + 0.5), slowgap;
	if (slowlen < 2) slowlen = 2;
	if (slowlen > 1023) slowlen = 1023;
	if (acq_has(c, "minimum_gap_time")) {
		slowgap = (int)ceil(acq(c, "minimum_gap_time", 0) / tick - 1e-9);
		if (slowgap < 1) slowgap = 1;
		acq_set(c, board == B_DXPX10P ? "actual_gap_time" : "gap_time", slowgap * tick);
	} else {
		slowgap = (int)floor(acq(c, is_udxp() ? "energy_gap_time" : "gap_time", 0.2) / tick + 0.5);
		if (slowgap < 1) slowgap = 1;
	}
	char sam[40], in[40];
	if (is_udxp() || board == B_DXPX10P) { strcpy(sam, "peaksam_offset"); strcpy(in, "peakint_offset"); }
	else { sprintf(sam, "peak_sample_offset%d", dec); sprintf(in, "peak_interval_offset%d", dec); }
	int samoff = (int)floor(acq(c, sam, 2 * tick) / tick + 0.5), intoff = (int)floor(acq(c, in, 0) / tick + 0.5);
	/* An offset the user has not set (or removed) stays unset: the default is used. */
	if (acq_has(c, sam)) acq_set(c, sam, samoff * tick);
	if (acq_has(c, in)) acq_set(c, in, intoff * tick);
	par_set(c, "DECIMATION", dec);
	par_set(c, "SLOWLEN", slowlen);
	par_set(c, "SLOWGAP", slowgap);
	par_set(c, "PEAKINT", slowlen + slowgap + intoff);
	par_set(c, "PEAKSAM", slowlen + slowgap - samoff);
}

/* ---- spectra ------------------------------------------------------------------------------------ */
/* Lines the simulated sample emits (eV, relative weight); the rest is a flat background and noise. */
static const double lines[][2] = { { 5898.75, 1.0 }, { 6490.45, 0.14 }, { 8047.8, 0.35 }, { 3691.7, 0.12 }, { 1486.7, 0.08 } };
#define NLINES 5
#define W_BACKGROUND 0.25
#define W_NOISE 0.05
#define BACKGROUND_MAX 9000.0
#define NOISE_MEAN 150.0

/* Position factor: bins per eV times the bin width, set by the detector and the board's gains. */
static double gain_factor(chan_t *c)
{
	double f = c->k;
	if (board == B_FALCONXN) return f * acq(c, "scale_factor", 2.0) / 2.0;
	if (is_udxp()) return f * acq(c, "gain", 5.0) / 5.0 * acq(c, "gain_trim", 1.0);
	double pg = acq(c, "preamp_gain", c->det_gain);
	if (pg > 0) f *= c->det_gain / pg;
	f *= acq(c, "digital_gain", 1.0);
	if (board == B_DXPX10P) f *= acq(c, "adc_percent_rule", 5.0) / 5.0;
	return f;
}

static double fwhm(chan_t *c, double e)
{
	double pt = acq(c, "peaking_time", 1.0), n = 90.0 / sqrt(pt > 0.05 ? pt : 0.05);
	return sqrt(n * n + 2.355 * 2.355 * 0.115 * 3.64 * (e > 0 ? e : 0));
}

static double sample_energy(chan_t *c)
{
	double total = W_BACKGROUND + W_NOISE, u;
	for (int i = 0; i < NLINES; i++) total += lines[i][1];
	u = urand() * total;
	for (int i = 0; i < NLINES; i++) {
		if (u < lines[i][1]) return lines[i][0] + grand() * fwhm(c, lines[i][0]) / 2.355;
		u -= lines[i][1];
	}
	if (u < W_BACKGROUND) return urand() * BACKGROUND_MAX;
	return -NOISE_MEAN * log(urand() + 1e-300);
}

static double phi(double x) { return 0.5 * erfc(-x / M_SQRT2); }

/* Adds n events to hist (nbins bins of width bw eV); returns those that landed in range. */
static double add_events(chan_t *c, uint32_t *hist, int nbins, double bw, double n, double *under, double *over)
{
	double f = gain_factor(c), inrange = 0;
	if (n <= 200000) {
		for (long i = 0; i < (long)n; i++) {
			double x = sample_energy(c) * f / bw;
			if (x < 0) (*under)++;
			else if (x >= nbins) (*over)++;
			else { hist[(int)x]++; inrange++; }
		}
		return inrange;
	}
	/* Many events: expected counts per bin with Poisson noise. */
	double total = W_BACKGROUND + W_NOISE, pin = 0;
	for (int i = 0; i < NLINES; i++) total += lines[i][1];
	for (int b = 0; b < nbins; b++) {
		double p = 0, lo = b * bw / f, hi = (b + 1) * bw / f;
		for (int i = 0; i < NLINES; i++) {
			double s = fwhm(c, lines[i][0]) / 2.355;
			p += lines[i][1] * (phi((hi - lines[i][0]) / s) - phi((lo - lines[i][0]) / s));
		}
		if (lo < BACKGROUND_MAX) p += W_BACKGROUND * ((hi < BACKGROUND_MAX ? hi : BACKGROUND_MAX) - lo) / BACKGROUND_MAX;
		p += W_NOISE * (exp(-lo / NOISE_MEAN) - exp(-hi / NOISE_MEAN));
		p /= total;
		pin += p;
		double k = poisson(n * p);
		hist[b] += (uint32_t)k;
		inrange += k;
	}
	double pu = 0;
	for (int i = 0; i < NLINES; i++) pu += lines[i][1] * phi(-lines[i][0] / (fwhm(c, lines[i][0]) / 2.355));
	pu /= total;
	*under += poisson(n * pu);
	*over += poisson(n * (1 - pin - pu > 0 ? 1 - pin - pu : 0));
	return inrange;
}

static int mca_bins(chan_t *c)
{
	int n = (int)acq(c, "number_mca_channels", 2048);
	return n < 1 ? 1 : n > (1 << 20) ? (1 << 20) : n;
}

/* The spectrum memory keeps its length until mca_length is read while no run is active, so a
 * reader that sized its array from mca_length never gets more than it asked for. */
static void ensure_mca(chan_t *c, int resize)
{
	int n = mca_bins(c);
	if (c->mca && (c->mca_len == n || !resize)) return;
	free(c->mca);
	c->mca = calloc(n, sizeof(uint32_t));
	c->mca_len = n;
}

static void clear_run(chan_t *c)
{
	ensure_mca(c, 0);
	memset(c->mca, 0, c->mca_len * sizeof(uint32_t));
	c->realtime = c->tlive = c->elive = c->triggers = c->events = c->underflows = c->overflows = 0;
}

/* Fraction of real time the trigger and energy filters are live at the channel's input rate. */
static double trig_live(chan_t *c) { return exp(-c->rate * 0.1e-6); }
static double energy_live(chan_t *c)
{
	double pt = acq(c, "peaking_time", 1.0), gap = acq(c, "gap_time", acq(c, "actual_gap_time", 0.1));
	return exp(-c->rate * (2 * pt + gap) * 1e-6);
}

/* Count for dt seconds of real time, ending early when the preset is reached. */
static void run_step(chan_t *c, double dt)
{
	int ptype = (int)acq(c, "preset_type", 0);
	double pval = acq(c, "preset_value", 0), tl = trig_live(c), el = energy_live(c);
	int done = 0;
	ensure_mca(c, 0);
	if (ptype == 1 && pval > 0 && c->realtime + dt >= pval) { dt = pval - c->realtime; done = 1; }
	if (ptype == 2 && pval > 0 && c->elive + dt * el >= pval) { dt = (pval - c->elive) / el; done = 1; }
	if (dt < 0) dt = 0;
	double trig = poisson(c->rate * tl * dt), out = poisson(c->rate * el * dt);
	if (out > trig) out = trig;
	if (ptype == 4 && pval > 0 && c->triggers + trig >= pval) {
		double f = trig > 0 ? (pval - c->triggers) / trig : 0;
		trig = pval - c->triggers; out = floor(out * f); dt *= f; done = 1;
	}
	/* The udxp's bin width counts steps of its dynamic range / 8000 eV, as its acquisition page shows. */
	double bw = acq(c, "mca_bin_width", 10.0) * (is_udxp() ? acq(c, "dynamic_range", 20000.0) / 8000.0 : 1.0);
	if (ptype == 3 && pval > 0 && out <= 200000) {
		/* Event by event, so the run stops exactly at the preset. */
		double f = gain_factor(c), n = 0;
		while (n < out && c->events < pval) {
			double x = sample_energy(c) * f / bw;
			n++;
			if (x < 0) c->underflows++;
			else if (x >= c->mca_len) c->overflows++;
			else { c->mca[(int)x]++; c->events++; }
		}
		if (c->events >= pval) { double fr = out > 0 ? n / out : 1; trig = floor(trig * fr); dt *= fr; done = 1; }
	} else {
		c->events += add_events(c, c->mca, c->mca_len, bw, out, &c->underflows, &c->overflows);
		if (ptype == 3 && pval > 0 && c->events >= pval) done = 1;
	}
	c->realtime += dt;
	c->tlive += dt * tl;
	c->elive += dt * el;
	c->triggers += trig;
	c->base_events += poisson(5000.0 * dt);
	if (done) { c->active = 0; lg(3, "run", "channel %d reached its preset", c->alias); }
}

static void map_advance(int m, double t);

/* Bring the module's channels up to the current time. */
static void advance(int m)
{
	double t = now_s();
	for (int i = mods[m].first; i < mods[m].first + mods[m].nch; i++) {
		chan_t *c = &chans[i];
		if (!c->active) continue;
		double dt = t - c->last;
		c->last = t;
		if (dt > 0) run_step(c, dt);
	}
	if (mods[m].mapping) map_advance(m, t);
}

static int module_active(int m)
{
	for (int i = mods[m].first; i < mods[m].first + mods[m].nch; i++)
		if (chans[i].active) return 1;
	return 0;
}

/* ---- mapping ------------------------------------------------------------------------------------ */
#define PIXEL_DWELL 0.05
#define TICK 320e-9
#define LIST_RECORDS 16384
#define STJ_LIST_RECORDS 256
#define STJ_RECORD_WORDS 272

static int falcon(void) { return board == B_FALCONXN; }

static unit_t *unit_of(chan_t *c)
{
	for (int i = 0; i < nunits; i++)
		if (c - chans >= units[i].first && c - chans < units[i].first + units[i].nch) return &units[i];
	return NULL;
}

static int nscas(chan_t *c) { int n = (int)acq(c, "number_of_scas", 0); return n < 0 ? 0 : n > 64 ? 64 : n; }

static int chan_words(unit_t *u, chan_t *c)
{
	if (u->mode == 2) return 2 * nscas(c);
	return mca_bins(c) * (falcon() ? 2 : 1);
}

static void put32(uint16_t *w, int i, uint32_t v) { w[i] = v & 0xFFFF; w[i + 1] = v >> 16; }

static void buffer_header(unit_t *u, int b)
{
	uint16_t *w = u->buf[b];
	memset(w, 0, 256 * sizeof(uint16_t));
	put32(w, 0, 0xAA5555AA);
	w[2] = 256;
	w[3] = u->mode;
	w[4] = run_number;
	put32(w, 5, u->bufnum++);
	w[7] = b;
	put32(w, 9, u->pixel);
	w[11] = u->module;
	for (int i = 0; i < u->nch && i < 4; i++) {
		chan_t *c = &chans[u->first + i];
		w[12 + 2 * i] = c->alias;
		w[20 + i] = u->mode == 2 ? nscas(c) : chan_words(u, c);
	}
	u->len[b] = 256;
	u->pixels[b] = 0;
	u->records = 0;
	u->startpix[b] = u->pixel;
}

/* Close the current pixel after dwell seconds; returns 0 when both buffers are full. */
static int close_pixel(unit_t *u, double dwell)
{
	int b = u->cur;
	if (u->full[b]) return 0;
	if (u->pixels[b] == 0) buffer_header(u, b);
	uint16_t *w = u->buf[b] + u->len[b];
	int hdr = u->mode == 2 ? 64 : 256;
	memset(w, 0, hdr * sizeof(uint16_t));
	put32(w, 0, 0xCC3333CC);
	w[2] = hdr;
	w[3] = u->mode;
	put32(w, 4, u->pixel);
	int off = hdr;
	for (int i = 0; i < u->nch; i++) {
		chan_t *c = &chans[u->first + i];
		int n = mca_bins(c);
		uint32_t *h = calloc(n, sizeof(uint32_t));
		double under = 0, over = 0, tl = trig_live(c), el = energy_live(c);
		double trig = poisson(c->rate * tl * dwell), out = poisson(c->rate * el * dwell);
		if (out > trig) out = trig;
		double events = add_events(c, h, n, acq(c, "mca_bin_width", 10.0), out, &under, &over);
		if (i < 4) {
			w[8 + i] = u->mode == 2 ? nscas(c) : chan_words(u, c);
			put32(w, 32 + 8 * i, (uint32_t)(dwell / TICK));
			put32(w, 34 + 8 * i, (uint32_t)(dwell * tl / TICK));
			put32(w, 36 + 8 * i, (uint32_t)trig);
			put32(w, 38 + 8 * i, (uint32_t)events);
		}
		if (u->mode == 2) {
			for (int s = 0; s < nscas(c); s++) {
				char lo[24], hi[24];
				sprintf(lo, "sca%d_lo", s); sprintf(hi, "sca%d_hi", s);
				uint32_t sum = 0;
				for (int k = (int)acq(c, lo, 0); k <= (int)acq(c, hi, -1) && k < n; k++) if (k >= 0) sum += h[k];
				put32(w, off, sum);
				off += 2;
			}
		} else {
			for (int k = 0; k < n; k++) {
				if (falcon()) { put32(w, off, h[k]); off += 2; }
				else w[off++] = h[k] > 0xFFFF ? 0xFFFF : h[k];
			}
		}
		free(h);
	}
	put32(w, 6, off);
	u->len[b] += off;
	u->pixels[b]++;
	put32(u->buf[b], 8, u->pixels[b]);
	u->pixel++;
	if (u->pixels[b] >= u->ppb) { u->full[b] = 1; u->cur ^= 1; }
	return 1;
}

/* List mode: events go into the current buffer as records with a clock-time stamp. */
static void list_events(unit_t *u, double t0, double dt)
{
	double rate = 0;
	for (int i = 0; i < u->nch; i++) rate += chans[u->first + i].rate * energy_live(&chans[u->first + i]);
	int stj = board == B_STJ, wpe = stj ? STJ_RECORD_WORDS : 3, cap = stj ? STJ_LIST_RECORDS : LIST_RECORDS;
	double n = poisson(rate * dt / (stj ? 2.0 : 1.0));
	for (double k = 0; k < n; k++) {
		int b = u->cur;
		if (u->full[b]) return;
		if (u->len[b] == 0 || u->records == 0) {
			buffer_header(u, b);
			u->buf[b][64] = stj ? 16 : 2;
			u->buf[b][65] = wpe;
		}
		uint16_t *w = u->buf[b] + u->len[b];
		uint32_t stamp = (uint32_t)((t0 + (k + urand()) / n * dt) / TICK);
		memset(w, 0, wpe * sizeof(uint16_t));
		if (stj) {
			w[2] = u->bufnum * STJ_LIST_RECORDS + u->records;
			w[6] = stamp & 0xFFFF;
			w[9] = stamp >> 16;
			for (int i = 0; i < u->nch; i++)
				if (urand() < 0.1 || i == (int)(urand() * u->nch)) {
					chan_t *c = &chans[u->first + i];
					double e = sample_energy(c) * gain_factor(c) / acq(c, "mca_bin_width", 10.0);
					w[16 + i] = e < 0 ? 0 : e > 0x7FFF ? 0x7FFF : (uint16_t)e;
				}
		} else {
			int i = (int)(urand() * u->nch);
			chan_t *c = &chans[u->first + i];
			double e = sample_energy(c) * gain_factor(c) / acq(c, "mca_bin_width", 10.0);
			w[0] = (uint16_t)((i & 3) << 13) | (uint16_t)(e < 0 ? 0 : e > 0x1FFF ? 0x1FFF : e);
			w[1] = stamp & 0xFFFF;
			w[2] = stamp >> 16;
		}
		u->len[b] += wpe;
		u->records++;
		put32(u->buf[b], 66, u->records);
		put32(u->buf[b], 25, u->len[b]);
		for (int i = 0; i < u->nch && 78 + 12 * i + 1 < 256; i++) {
			chan_t *c = &chans[u->first + i];
			double el = t0 + dt;
			put32(u->buf[b], 68 + 12 * i, (uint32_t)(u->records / u->nch));
			put32(u->buf[b], 74 + 12 * i, (uint32_t)(c->rate * el * trig_live(c)));
			put32(u->buf[b], 76 + 12 * i, (uint32_t)(el * trig_live(c) / TICK));
			put32(u->buf[b], 78 + 12 * i, (uint32_t)(el / TICK));
		}
		if (u->records >= cap) { u->full[b] = 1; u->cur ^= 1; u->records = 0; }
	}
}

static void map_finish(int m)
{
	for (int i = 0; i < nunits; i++) {
		unit_t *u = &units[i];
		if (u->module != m) continue;
		int b = u->cur;
		if (!u->full[b] && ((u->mode == 3 && u->len[b] > 256) || (u->mode != 3 && u->pixels[b] > 0))) {
			u->full[b] = 1;
			u->cur ^= 1;
		}
	}
}

static void map_advance(int m, double t)
{
	int total = (int)acq(&chans[mods[m].first], "num_map_pixels", 0);
	int user = (int)acq(&chans[mods[m].first], "pixel_advance_mode", 0) == 0;
	for (int i = 0; i < nunits; i++) {
		unit_t *u = &units[i];
		if (u->module != m) continue;
		if (u->mode == 3) { list_events(u, u->last - u->pixel_start, t - u->last); u->last = t; continue; }
		u->last = t;
		while (!user && t - u->pixel_start >= PIXEL_DWELL && (total <= 0 || u->pixel < total)) {
			if (!close_pixel(u, PIXEL_DWELL)) { u->pixel_start = t; break; }
			u->pixel_start += PIXEL_DWELL;
		}
		if (total > 0 && u->pixel >= total) {
			mods[m].mapping = 0;
			for (int k = mods[m].first; k < mods[m].first + mods[m].nch; k++) chans[k].active = 0;
			map_finish(m);
			lg(3, "mapping", "module %d reached %d pixels", m, total);
		}
	}
}

static void map_free(void)
{
	for (int i = 0; i < nunits; i++) { free(units[i].buf[0]); free(units[i].buf[1]); }
	free(units);
	units = NULL;
	nunits = 0;
}

static void map_start(int m, int mode, double t)
{
	/* Drop this module's previous units. */
	int k = 0;
	for (int i = 0; i < nunits; i++) {
		if (units[i].module == m) { free(units[i].buf[0]); free(units[i].buf[1]); }
		else units[k++] = units[i];
	}
	nunits = k;
	int per = falcon() ? 1 : mods[m].nch;
	for (int f = mods[m].first; f < mods[m].first + mods[m].nch; f += per) {
		units = realloc(units, (nunits + 1) * sizeof(unit_t));
		unit_t *u = &units[nunits++];
		memset(u, 0, sizeof *u);
		u->module = m; u->first = f; u->nch = per; u->mode = mode;
		u->pixel_start = u->last = t;
		u->pixel_words = mode == 2 ? 64 : 256;
		for (int i = 0; i < per; i++) u->pixel_words += chan_words(u, &chans[f + i]);
		/* Zero or less asks for as many pixels as a buffer of 512K words holds. */
		int ppb = (int)acq(&chans[f], "num_map_pixels_per_buffer", 16), most = ((1 << 19) - 256) / u->pixel_words;
		u->ppb = ppb <= 0 || ppb > most ? (most < 1 ? 1 : most) : ppb;
		int cap = mode == 3 ? 256 + (board == B_STJ ? STJ_LIST_RECORDS * STJ_RECORD_WORDS : LIST_RECORDS * 3)
		                    : 256 + u->ppb * u->pixel_words;
		for (int b = 0; b < 2; b++) { u->buf[b] = calloc(cap, sizeof(uint16_t)); u->cap[b] = cap; }
	}
	mods[m].mapping = 1;
}

/* ---- configuration ---------------------------------------------------------------------------- */
static void free_system(void)
{
	for (int i = 0; i < nchans; i++) {
		chan_t *c = &chans[i];
		for (int k = 0; k < c->nacq; k++) free(c->acq[k].name);
		for (int k = 0; k < c->npar; k++) free(c->par[k].name);
		free(c->acq); free(c->par); free(c->mca); free(c->trace); free(c->hist);
	}
	free(chans); free(mods);
	chans = NULL; mods = NULL; nchans = nmods = 0;
	map_free();
	free_ini();
	inited = started = 0;
	board = -1;
}

static void apply_defs(chan_t *c, const def_t *d)
{
	for (; d && d->name; d++) acq_set(c, d->name, d->value);
}

static void apply_params(chan_t *c, const def_t *d)
{
	for (; d && d->name; d++) par_set(c, d->name, d->value);
}

/* Detector block values of detector channel n: "detector1:3" names detector1 channel 3. */
static void detector_values(chan_t *c, const char *ref)
{
	char alias[MAXSYM];
	snprintf(alias, sizeof alias, "%s", ref ? ref : "");
	char *colon = strchr(alias, ':');
	int n = colon ? atoi(colon + 1) : c->detchan;
	if (colon) *colon = 0;
	block_t *d = find_block(S_DET, alias);
	if (d == NULL && sec[S_DET].n > 0) d = &sec[S_DET].b[0];
	char key[64];
	const char *v;
	c->det_gain = board == B_STJ ? 100.0 : 5.0;
	sprintf(key, "channel%d_gain", n);
	if ((v = bget(d, key)) != NULL && atof(v) > 0) c->det_gain = atof(v);
	sprintf(key, "channel%d_polarity", n);
	double pol = ((v = bget(d, key)) != NULL && strchr(v, '-')) ? 0 : 1;
	const char *type = bget(d, "type");
	int rc = c->rc = type && strcmp(type, "rc_feedback") == 0;
	double tv = (v = bget(d, "type_value")) != NULL ? atof(v) : 10.0;
	if (is_udxp()) { acq_set(c, "polarity", pol); acq_set(c, "preamp_value", tv); return; }
	acq_set(c, "detector_polarity", pol);
	if (board == B_FALCONXN) return;
	acq_set(c, "preamp_gain", c->det_gain);
	/* Both preamp values exist, so switching the preamp type finds the other one. */
	acq_set(c, "reset_delay", rc ? 10.0 : tv);
	acq_set(c, "decay_time", rc ? tv : 50.0);
	if (board == B_XMAP) acq_set(c, "preamp_type", rc);
}

static void default_alias(int m, int mc, char *out)
{
	char key[64];
	sprintf(key, "default_chan%d", mc);
	const char *v = bget(mods[m].blk, key);
	if (v) snprintf(out, MAXSYM, "%s", v);
	else {
		snprintf(out, MAXSYM, "defaults_%.150s_%d", mods[m].alias, mc);
		bset(mods[m].blk, key, out);
	}
}

static int build_system(void)
{
	if (sec[S_MOD].n == 0) return E_INI;
	const char *type = bget(&sec[S_MOD].b[0], "module_type");
	for (int i = 0; type && i < (int)(sizeof board_names / sizeof board_names[0]); i++)
		if (strcmp(type, board_names[i]) == 0) board = i;
	if (board < 0) { lg(1, "quaronixInit", "unknown module_type %s", type ? type : "(none)"); return E_INI; }
	nmods = sec[S_MOD].n;
	mods = calloc(nmods, sizeof(module_t));
	for (int m = 0; m < nmods; m++) {
		block_t *b = &sec[S_MOD].b[m];
		const char *a = bget(b, "alias"), *n = bget(b, "number_of_channels");
		if (a == NULL || n == NULL || atoi(n) <= 0) { lg(1, "quaronixInit", "module %d lacks alias or number_of_channels", m); return E_INI; }
		snprintf(mods[m].alias, MAXSYM, "%s", a);
		mods[m].blk = b;
		mods[m].first = nchans;
		mods[m].nch = atoi(n);
		chans = realloc(chans, (nchans + mods[m].nch) * sizeof(chan_t));
		for (int k = 0; k < mods[m].nch; k++) {
			chan_t *c = &chans[nchans++];
			memset(c, 0, sizeof *c);
			char key[64];
			sprintf(key, "channel%d_alias", k);
			const char *v = bget(b, key);
			if (v == NULL) { lg(1, "quaronixInit", "module %s lacks %s", a, key); return E_INI; }
			c->alias = atoi(v);
			c->module = m;
			c->modchan = k;
			c->detchan = nchans - 1;
			c->k = 1.0 + 0.06 * (urand() - 0.5);
			c->rate = 15000.0 + 2500.0 * (c->alias % 4);
			apply_defs(c, defs_common);
			const def_t *d = board == B_XMAP ? defs_xmap : board == B_MERCURY ? defs_mercury : board == B_STJ ? defs_stj
			               : board == B_DXPX10P ? defs_dxpx10p : board == B_FALCONXN ? defs_falconxn : defs_udxp;
			apply_defs(c, d);
			apply_params(c, params_common);
			par_set(c, "SYSMICROSEC", board == B_DXPX10P ? 40 : 50);
			par_set(c, board == B_DXPX10P ? "BASEEVTS0" : "BASEEVTSHI", 0);
			par_set(c, board == B_DXPX10P ? "BASEEVTS1" : "BASEEVTSLO", 0);
			if (board == B_STJ) apply_params(c, params_stj);
			if (is_udxp()) apply_params(c, params_udxp);
			sprintf(key, "channel%d_detector", k);
			detector_values(c, bget(b, key));
			/* The .ini's defaults block overrides what the board starts with. */
			char dal[MAXSYM];
			default_alias(m, k, dal);
			block_t *db = find_block(S_DEF, dal);
			for (int i = 0; db && i < db->n; i++)
				if (strcmp(db->kv[i].key, "alias") != 0) acq_set(c, db->kv[i].key, atof(db->kv[i].val));
			derive(c, NULL);
		}
	}
	return OK;
}

/* Resolve a file name from the .ini against the .ini's folder. */
static void resolve(const char *name, char *out, size_t size)
{
	if (name[0] == '/' || ini_dir[0] == 0) snprintf(out, size, "%s", name);
	else snprintf(out, size, "%.1000s/%.1000s", ini_dir, name);
	for (char *p = out; *p; p++) if (*p == '\\') *p = '/';
}

static int save_ini(const char *file)
{
	FILE *f = fopen(native_path(file), "w");
	if (f == NULL) return E_OPEN_FILE;
	for (int s = 0; s < S_COUNT; s++) {
		if (s == S_DEF) {
			fprintf(f, "***** Generated by the board library -- DO NOT MODIFY *****\r\n[%s]\r\n\r\n", section_names[s]);
			for (int i = 0; i < nchans; i++) {
				char dal[MAXSYM];
				default_alias(chans[i].module, chans[i].modchan, dal);
				fprintf(f, "START #%d\r\nalias = %s\r\n", i, dal);
				for (int k = 0; k < chans[i].nacq; k++) fprintf(f, "%s = %.6f\r\n", chans[i].acq[k].name, chans[i].acq[k].v);
				fprintf(f, "END #%d\r\n\r\n", i);
			}
			fprintf(f, "***** End of Generated Information *****\r\n\r\n");
			continue;
		}
		fprintf(f, "[%s]\r\n\r\n", section_names[s]);
		for (int i = 0; i < sec[s].n; i++) {
			fprintf(f, "START #%d\r\n", i);
			for (int k = 0; k < sec[s].b[i].n; k++) fprintf(f, "%s = %s\r\n", sec[s].b[i].kv[k].key, sec[s].b[i].kv[k].val);
			fprintf(f, "END #%d\r\n\r\n", i);
		}
		for (int k = 0; k < sec[s].nloose; k++) fprintf(f, "%s=%s\r\n", sec[s].loose[k].key, sec[s].loose[k].val);
		if (sec[s].nloose) fprintf(f, "\r\n");
	}
	return fclose(f) == 0 ? OK : E_OPEN_FILE;
}

/* ---- exported API ------------------------------------------------------------------------------- */
#define ENTER pthread_mutex_lock(&mtx)
#define LEAVE(rc) do { int rc_ = (rc); pthread_mutex_unlock(&mtx); return rc_; } while (0)
#define NEED_INIT do { if (!inited) LEAVE(fail(__func__, E_NO_INIT, NULL)); } while (0)
#define NEED_START do { if (!started) LEAVE(fail(__func__, E_NO_SYSTEM, NULL)); } while (0)
#define GET_CHAN(c, detChan) chan_t *c = chan_by_alias(detChan); \
	if (c == NULL) LEAVE(fail(__func__, E_BAD_CHAN, name))

EXPORT int quaronixSetLogLevel(int level)
{
	ENTER;
	log_level = level;
	lg(4, __func__, "level %d", level);
	LEAVE(OK);
}

EXPORT int quaronixSetLogOutput(const char *file)
{
	ENTER;
	if (file == NULL) LEAVE(E_NULL);
	/* The log's folder is made first, as the program names one under its data folder. */
	char dir[2048];
	snprintf(dir, sizeof dir, "%s", native_path(file));
	for (char *p = dir + 1; *p; p++)
		if (*p == '/') { *p = 0; mkdir(dir, 0777); *p = '/'; }
	FILE *f = fopen(native_path(file), "a");
	if (f == NULL) LEAVE(E_OPEN_FILE);
	if (log_file) fclose(log_file);
	log_file = f;
	lg(3, __func__, "logging to %s", file);
	LEAVE(OK);
}

EXPORT int quaronixSuppressLogOutput(void) { ENTER; log_suppressed = 1; LEAVE(OK); }
EXPORT int quaronixEnableLogOutput(void) { ENTER; log_suppressed = 0; lg(4, __func__, "enabled"); LEAVE(OK); }

EXPORT int quaronixCloseLog(void)
{
	ENTER;
	if (log_file) { lg(4, __func__, "closing log"); fclose(log_file); log_file = NULL; }
	LEAVE(OK);
}

EXPORT int quaronixSetIOPriority(int pri) { ENTER; lg(4, __func__, "priority %d", pri); LEAVE(OK); }

EXPORT const char *quaronixGetErrorText(int code)
{
	for (size_t i = 0; i < sizeof error_texts / sizeof error_texts[0]; i++)
		if (error_texts[i].code == code) return error_texts[i].text;
	static __thread char buf[64];
	snprintf(buf, sizeof buf, "Unknown error code %d", code);
	return buf;
}

EXPORT int quaronixGetVersionInfo(int rel, int min, int maj, char *pretty)
{
	(void)rel; (void)min; (void)maj;
	if (pretty) snprintf(pretty, MAXSYM, "1.2.0 (board library stand-in)");
	return OK;
}

EXPORT int quaronixInit(const char *ini)
{
	ENTER;
	free_system();
	if (ini == NULL) LEAVE(fail(__func__, E_NULL, "ini"));
	lg(3, __func__, "loading %s", ini);
	/* Kept absolute, so firmware paths stay valid when the working folder changes later. */
	char full[PATH_MAX];
	snprintf(ini_dir, sizeof ini_dir, "%.1000s", realpath(native_path(ini), full) ? full : native_path(ini));
	for (char *p = ini_dir; *p; p++) if (*p == '\\') *p = '/';
	char *slash = strrchr(ini_dir, '/');
	if (slash) *slash = 0; else ini_dir[0] = 0;
	rng = 0x2545F4914F6CDD1DULL;
	int rc = read_ini(ini);
	if (rc == OK) rc = build_system();
	if (rc != OK) { free_system(); LEAVE(fail(__func__, rc, ini)); }
	inited = 1;
	lg(3, __func__, "%s: %d modules, %d channels", board_names[board], nmods, nchans);
	LEAVE(OK);
}

EXPORT int quaronixLoadSystem(const char *type, const char *ini)
{
	if (type == NULL || strcmp(type, "handel_ini") != 0) return fail(__func__, E_BAD_NAME, type);
	return quaronixInit(ini);
}

EXPORT int quaronixStartSystem(void)
{
	ENTER;
	NEED_INIT;
	if (board != B_UDXP && board != B_UDXPS && board != B_FALCONXN) {
		for (int m = 0; m < nmods; m++)
			for (int k = 0; k < mods[m].nch; k++) {
				char key[64], path[2048];
				sprintf(key, "firmware_set_chan%d", k);
				block_t *fw = find_block(S_FW, bget(mods[m].blk, key));
				const char *fn = bget(fw, "filename");
				if (fn == NULL) LEAVE(fail(__func__, E_FIRMWARE, key));
				resolve(fn, path, sizeof path);
				FILE *f = fopen(path, "r");
				if (f == NULL) LEAVE(fail(__func__, E_FIRMWARE, path));
				fclose(f);
			}
	}
	/* Auto Offset on Startup */
	if (board == B_FALCONXN)
		for (int i = 0; i < nchans; i++)
			if (acq(&chans[i], "auto_dc_offset", 1)) calc_dc_offset(&chans[i]);
	started = 1;
	lg(3, __func__, "started %d modules of type %s", nmods, board_names[board]);
	LEAVE(OK);
}

EXPORT int quaronixExit(void)
{
	ENTER;
	lg(3, __func__, "exit");
	free_system();
	LEAVE(OK);
}

EXPORT int quaronixSaveSystem(const char *type, const char *ini)
{
	ENTER;
	NEED_INIT;
	if (type == NULL || strcmp(type, "handel_ini") != 0) LEAVE(fail(__func__, E_BAD_NAME, type));
	if (ini == NULL) LEAVE(fail(__func__, E_NULL, "ini"));
	int rc = save_ini(ini);
	if (rc != OK) LEAVE(fail(__func__, rc, ini));
	lg(3, __func__, "saved %s", ini);
	LEAVE(OK);
}

EXPORT int quaronixGetNumModules(int *n)
{
	ENTER;
	NEED_INIT;
	if (n == NULL) LEAVE(E_NULL);
	*n = nmods;
	LEAVE(OK);
}

EXPORT int quaronixGetModules_VB(int idx, char *name)
{
	ENTER;
	NEED_INIT;
	if (idx < 0 || idx >= nmods) LEAVE(fail(__func__, E_BAD_VALUE, "module index"));
	snprintf(name, MAXSYM, "%s", mods[idx].alias);
	LEAVE(OK);
}

EXPORT int quaronixGetDetectors_VB(int idx, char *name)
{
	ENTER;
	NEED_INIT;
	const char *a = idx >= 0 && idx < sec[S_DET].n ? bget(&sec[S_DET].b[idx], "alias") : NULL;
	if (a == NULL) LEAVE(fail(__func__, E_BAD_VALUE, "detector index"));
	snprintf(name, MAXSYM, "%s", a);
	LEAVE(OK);
}

static int is_string_item(const char *n)
{
	return !strcmp(n, "interface") || !strcmp(n, "module_type") || !strcmp(n, "alias") || !strcmp(n, "inet_address")
	       || !strncmp(n, "firmware_set", 12) || strstr(n, "_detector") || !strncmp(n, "default_chan", 12)
	       || !strcmp(n, "type") || strstr(n, "_polarity") || !strcmp(n, "filename") || !strcmp(n, "fippi")
	       || !strcmp(n, "dsp");
}

EXPORT int quaronixGetModuleItem(const char *alias, const char *name, void *value)
{
	ENTER;
	NEED_INIT;
	if (name == NULL || value == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	int m = -1;
	for (int i = 0; alias && i < nmods; i++) if (strcmp(mods[i].alias, alias) == 0) m = i;
	if (m < 0) LEAVE(fail(__func__, E_NO_ALIAS, alias));
	const char *v = bget(mods[m].blk, name);
	if (v == NULL) LEAVE(fail(__func__, E_NOT_FOUND, name));
	if (is_string_item(name)) snprintf(value, MAXSYM, "%s", v);
	else *(int32_t *)value = (int32_t)strtol(v, NULL, 0);
	LEAVE(OK);
}

EXPORT int quaronixModifyModuleItem(const char *alias, const char *name, void *value)
{
	ENTER;
	NEED_INIT;
	if (name == NULL || value == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	int m = -1;
	for (int i = 0; alias && i < nmods; i++) if (strcmp(mods[i].alias, alias) == 0) m = i;
	if (m < 0) LEAVE(fail(__func__, E_NO_ALIAS, alias));
	if (started) LEAVE(fail(__func__, E_RUNNING, name));
	char buf[MAXSYM];
	if (is_string_item(name)) snprintf(buf, sizeof buf, "%s", (const char *)value);
	else snprintf(buf, sizeof buf, "%d", *(int32_t *)value);
	bset(mods[m].blk, name, buf);
	lg(3, __func__, "%s %s = %s", alias, name, buf);
	LEAVE(OK);
}

static int block_item(int s, const char *alias, const char *name, void *value, const char *fn)
{
	block_t *b = find_block(s, alias);
	if (b == NULL) return fail(fn, E_NO_ALIAS, alias);
	const char *v = bget(b, name);
	if (v == NULL && s == S_FW && strcmp(name, "filename") == 0) v = "";
	if (v == NULL) return fail(fn, E_NOT_FOUND, name);
	if (s == S_FW && strcmp(name, "filename") == 0 && *v) resolve(v, value, MAXSYM);
	else if (is_string_item(name)) snprintf(value, MAXSYM, "%s", v);
	else if (!strcmp(name, "number_of_channels") || !strcmp(name, "num_keywords") || !strcmp(name, "ptrr")
	         || !strcmp(name, "num_filter"))
		*(int32_t *)value = atoi(v);
	else *(double *)value = atof(v);
	return OK;
}

EXPORT int quaronixGetDetectorItem(const char *alias, const char *name, void *value)
{
	ENTER;
	NEED_INIT;
	if (name == NULL || value == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	LEAVE(block_item(S_DET, alias, name, value, __func__));
}

EXPORT int quaronixGetFirmwareItem(const char *alias, unsigned short ptrr, const char *name, void *value)
{
	ENTER;
	NEED_INIT;
	if (name == NULL || value == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	(void)ptrr;
	LEAVE(block_item(S_FW, alias, name, value, __func__));
}

EXPORT int quaronixGetAcquisitionValues(int detChan, const char *name, double *value)
{
	ENTER;
	NEED_INIT;
	if (name == NULL || value == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	chan_t *c = detChan == -1 && nchans > 0 ? &chans[0] : chan_by_alias(detChan);
	if (c == NULL) LEAVE(fail(__func__, E_BAD_CHAN, name));
	int i = acq_find(c, name);
	if (i < 0) { lg(4, __func__, "channel %d: %s not found", detChan, name); LEAVE(E_NOT_FOUND); }
	*value = c->acq[i].v;
	LEAVE(OK);
}

static int set_acq(chan_t *c, const char *name, double v)
{
	if ((!strcmp(name, "mca_bin_width") || !strcmp(name, "peaking_time") || !strcmp(name, "number_mca_channels")
	     || !strcmp(name, "clock_speed")) && v <= 0)
		return E_BAD_VALUE;
	if (!strcmp(name, "mapping_mode") && (v < 0 || v > 3)) return E_BAD_VALUE;
	if (!strcmp(name, "number_mca_channels")) v = floor(v + 0.5);
	if (c->active && (!strcmp(name, "number_mca_channels") || !strcmp(name, "mapping_mode"))) return E_RUNNING;
	acq_set(c, name, v);
	derive(c, name);
	return OK;
}

EXPORT int quaronixSetAcquisitionValues(int detChan, const char *name, void *value)
{
	ENTER;
	NEED_INIT;
	if (name == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	if (is_udxp() && !strcmp(name, "reset")) {
		for (int i = 0; i < nchans; i++) chans[i].active = 0;
		lg(3, __func__, "board reset");
		LEAVE(OK);
	}
	if (value == NULL) LEAVE(fail(__func__, E_NULL, name));
	double v = *(double *)value;
	if (detChan == -1) {
		for (int i = 0; i < nchans; i++) {
			int rc = set_acq(&chans[i], name, v);
			if (rc) LEAVE(fail(__func__, rc, name));
		}
	} else {
		GET_CHAN(c, detChan);
		int rc = set_acq(c, name, v);
		if (rc) LEAVE(fail(__func__, rc, name));
		/* The value the board ended up with, e.g. a peaking time its FiPPI allows. */
		*(double *)value = acq(c, name, v);
	}
	lg(3, __func__, "channel %d: %s = %f", detChan, name, v);
	LEAVE(OK);
}

EXPORT int quaronixRemoveAcquisitionValues(int detChan, const char *name)
{
	ENTER;
	NEED_INIT;
	GET_CHAN(c, detChan);
	int i = acq_find(c, name);
	if (i < 0) LEAVE(E_NOT_FOUND);
	free(c->acq[i].name);
	c->acq[i] = c->acq[--c->nacq];
	/* Values the board derives come back at their defaults. */
	derive(c, name);
	lg(3, __func__, "channel %d: removed %s", detChan, name);
	LEAVE(OK);
}

EXPORT int quaronixGainOperation(int detChan, const char *name, double *value)
{
	ENTER;
	NEED_START;
	GET_CHAN(c, detChan);
	if (value == NULL || *value <= 0) LEAVE(fail(__func__, E_BAD_VALUE, name));
	double s = *value;
	if (!strcmp(name, "calibrate") || (!strcmp(name, "calibrate_gain_trim") && !is_udxp())) {
		if (acq_has(c, "preamp_gain")) acq_set(c, "preamp_gain", acq(c, "preamp_gain", 5.0) / s);
		else if (acq_has(c, "gain")) acq_set(c, "gain", acq(c, "gain", 5.0) * s);
		else acq_set(c, "scale_factor", acq(c, "scale_factor", 2.0) * s);
	} else if (!strcmp(name, "calibrate_gain_trim")) acq_set(c, "gain_trim", acq(c, "gain_trim", 1.0) * s);
	else if (!strcmp(name, "scale_digital_gain") && board == B_FALCONXN) acq_set(c, "scale_factor", acq(c, "scale_factor", 2.0) * s);
	else if (!strcmp(name, "scale_digital_gain")) acq_set(c, "digital_gain", acq(c, "digital_gain", 1.0) * s);
	else if (!strcmp(name, "adjust_percent_rule") && acq_has(c, "adc_percent_rule"))
		acq_set(c, "adc_percent_rule", acq(c, "adc_percent_rule", 5.0) * s);
	else LEAVE(fail(__func__, E_BAD_NAME, name));
	lg(3, __func__, "channel %d: %s by %f", detChan, name, s);
	LEAVE(OK);
}

EXPORT int quaronixStartRun(int detChan, int resume)
{
	ENTER;
	NEED_START;
	const char *name = "run";
	double t = now_s();
	for (int m = 0; m < nmods; m++) {
		int in = detChan == -1;
		for (int i = mods[m].first; i < mods[m].first + mods[m].nch; i++) if (chans[i].alias == detChan) in = 1;
		if (!in) continue;
		if (module_active(m)) advance(m);
		int mode = (int)acq(&chans[mods[m].first], "mapping_mode", 0);
		for (int i = mods[m].first; i < mods[m].first + mods[m].nch; i++) {
			if (!resume || mode) clear_run(&chans[i]);
			chans[i].active = 1;
			chans[i].last = t;
		}
		run_number++;
		if (mode) map_start(m, mode, t);
		lg(3, __func__, "module %d: %s run started (resume %d)", m, mode ? "mapping" : "MCA", resume);
		if (detChan != -1) LEAVE(OK);
	}
	if (detChan != -1) LEAVE(fail(__func__, E_BAD_CHAN, name));
	LEAVE(OK);
}

EXPORT int quaronixStopRun(int detChan)
{
	ENTER;
	NEED_START;
	const char *name = "run";
	int found = detChan == -1;
	for (int m = 0; m < nmods; m++) {
		int in = detChan == -1;
		for (int i = mods[m].first; i < mods[m].first + mods[m].nch; i++) if (chans[i].alias == detChan) in = 1;
		if (!in) continue;
		found = 1;
		advance(m);
		for (int i = mods[m].first; i < mods[m].first + mods[m].nch; i++) chans[i].active = 0;
		if (mods[m].mapping) { mods[m].mapping = 0; map_finish(m); }
		lg(3, __func__, "module %d stopped", m);
	}
	if (!found) LEAVE(fail(__func__, E_BAD_CHAN, name));
	LEAVE(OK);
}

static int scan_steps(chan_t *c) { int n = (int)acq(c, "bias_scan_steps", 256); return n < 1 ? 1 : n > 4096 ? 4096 : n; }

static int scan_done(chan_t *c)
{
	double wait = acq(c, "bias_scan_wait_time", 10) / 1000.0;
	int n = scan_steps(c);
	if (c->scan_active) c->scan_pts = (int)((now_s() - c->scan_start) / (wait > 0 ? wait : 0.001));
	if (c->scan_pts >= n) { c->scan_pts = n; c->scan_active = 0; }
	return c->scan_pts;
}

static double stat_value(chan_t *c, int k)
{
	switch (k) {
	case 0: return c->realtime;
	case 1: return c->tlive;
	case 2: return c->elive;
	case 3: return c->triggers;
	case 4: return c->events;
	case 5: return c->tlive > 0 ? c->triggers / c->tlive : 0;
	case 6: return c->realtime > 0 ? c->events / c->realtime : 0;
	case 7: return c->underflows;
	default: return c->overflows;
	}
}

static void baseline_histogram(chan_t *c, uint32_t *out, int n)
{
	double pt = acq(c, "peaking_time", 1.0), sigma = 4.0 + 20.0 / sqrt(pt > 0.05 ? pt : 0.05);
	double mean = n / 2.0 + 10.0 * (c->k - 1.0) * n / 16.0, total = c->base_events > 0 ? c->base_events : 50000;
	for (int i = 0; i < n; i++) {
		double p = phi((i + 1 - mean) / sigma) - phi((i - mean) / sigma);
		out[i] = (uint32_t)poisson(total * p);
	}
}

EXPORT int quaronixGetRunData(int detChan, const char *name, void *value)
{
	ENTER;
	NEED_START;
	if (name == NULL || value == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	GET_CHAN(c, detChan);
	advance(c->module);
	unit_t *u = unit_of(c);
	if (!strcmp(name, "mca_length")) { ensure_mca(c, !module_active(c->module)); *(uint32_t *)value = c->mca_len; }
	else if (!strcmp(name, "mca")) { ensure_mca(c, 0); memcpy(value, c->mca, c->mca_len * sizeof(uint32_t)); }
	else if (!strcmp(name, "run_active")) {
		/* A bias scan counts as a run until its last step. */
		int scanning = 0;
		for (int i = mods[c->module].first; i < mods[c->module].first + mods[c->module].nch; i++)
			if (chans[i].scan_active && scan_done(&chans[i]) < scan_steps(&chans[i])) scanning = 1;
		*(uint32_t *)value = module_active(c->module) || scanning ? 1 : 0;
	}
	else if (!strcmp(name, "runtime") || !strcmp(name, "realtime")) { *(double *)value = c->realtime; }
	else if (!strcmp(name, "livetime") || !strcmp(name, "trigger_livetime")) { *(double *)value = c->tlive; }
	else if (!strcmp(name, "input_count_rate")) { *(double *)value = stat_value(c, 5); }
	else if (!strcmp(name, "output_count_rate")) { *(double *)value = stat_value(c, 6); }
	else if (!strcmp(name, "events_in_run")) { *(uint32_t *)value = (uint32_t)c->events; }
	else if (!strcmp(name, "triggers")) { *(uint32_t *)value = (uint32_t)c->triggers; }
	else if (!strcmp(name, "module_statistics_2")) {
		double *d = value;
		module_t *m = &mods[c->module];
		for (int i = 0; i < m->nch; i++)
			for (int k = 0; k < 9; k++) d[i * 9 + k] = stat_value(&chans[m->first + i], k);
	} else if (!strcmp(name, "baseline")) {
		int n = (int)par(c, "BASELEN", 1024);
		baseline_histogram(c, value, n);
	} else if (!strcmp(name, "sca_length")) { *(uint16_t *)value = (uint16_t)nscas(c); }
	else if (!strcmp(name, "sca")) {
		ensure_mca(c, 0);
		for (int s = 0; s < nscas(c); s++) {
			char lo[24], hi[24];
			sprintf(lo, "sca%d_lo", s); sprintf(hi, "sca%d_hi", s);
			double sum = 0;
			for (int k = (int)acq(c, lo, 0); k <= (int)acq(c, hi, -1) && k < c->mca_len; k++) if (k >= 0) sum += c->mca[k];
			if (board == B_DXPX10P) ((uint32_t *)value)[s] = (uint32_t)sum;
			else ((double *)value)[s] = sum;
		}
	} else if (!strcmp(name, "current_pixel")) {
		if (u == NULL) LEAVE(fail(__func__, E_NOT_ACTIVE, name));
		*(int32_t *)value = u->pixel;
	} else if (!strcmp(name, "buffer_len") || !strncmp(name, "list_buffer_len_", 16)) {
		if (u == NULL) LEAVE(fail(__func__, E_NOT_ACTIVE, name));
		int b = name[strlen(name) - 1] == 'b' ? 1 : 0, words = u->mode == 3 ? u->len[b] : u->cap[b];
		*(int32_t *)value = falcon() ? (words + 1) / 2 : words;
	} else if (!strcmp(name, "buffer_full_a") || !strcmp(name, "buffer_full_b")) {
		if (u == NULL) LEAVE(E_NOT_ACTIVE);
		*(int32_t *)value = u->full[name[12] == 'b'];
	} else if (!strcmp(name, "buffer_a") || !strcmp(name, "buffer_b")) {
		if (u == NULL) LEAVE(fail(__func__, E_NOT_ACTIVE, name));
		int b = name[7] == 'b', words = u->mode == 3 ? u->len[b] : u->cap[b];
		uint32_t *d = value;
		if (falcon()) for (int i = 0; i < (words + 1) / 2; i++) d[i] = u->buf[b][2 * i] | ((uint32_t)(2 * i + 1 < words ? u->buf[b][2 * i + 1] : 0) << 16);
		else for (int i = 0; i < words; i++) d[i] = u->buf[b][i];
	} else LEAVE(fail(__func__, E_BAD_NAME, name));
	LEAVE(OK);
}

/* ---- traces and special runs ------------------------------------------------------------------- */
static int trace_type_ok(const char *name)
{
	if (!strcmp(name, "adc_trace")) return 1;
	const char **t = board == B_XMAP || board == B_MERCURY ? traces_xmap : board == B_STJ ? traces_stj
	               : is_udxp() ? traces_udxp : NULL;
	for (; t && *t; t++) if (!strcmp(*t, name)) return 1;
	return 0;
}

/* Sum of x[lo..hi] from prefix sums; samples before the start repeat the first one. */
static double window_sum(const double *sum, const double *x, int lo, int hi)
{
	if (hi < 0) return (hi - lo + 1) * x[0];
	double s = lo < 0 ? -lo * x[0] : 0;
	return s + sum[hi + 1] - sum[lo < 0 ? 0 : lo];
}

/* A trace of n samples interval_us apart: preamp output with pulses at the channel's rate, or a
 * filter of it for the other trace types. */
static void make_trace(chan_t *c, const char *type, int n, double interval_us)
{
	free(c->trace);
	c->trace = malloc(n * sizeof(uint32_t));
	c->trace_len = n;
	double *x = malloc(n * sizeof(double)), level = 4000 + 200 * grand(), f = gain_factor(c);
	double decay = c->rc && board != B_FALCONXN ? acq(c, is_udxp() ? "preamp_value" : "decay_time", 50) : 0, p_pulse = c->rate * interval_us * 1e-6;
	/* With a trace trigger the trace starts that many samples before a pulse. */
	int trig = acq(c, "trace_trigger_type", 0) > 0 ? (int)acq(c, "trace_trigger_position", 1) : -1;
	for (int i = 0; i < n; i++) {
		if (urand() < p_pulse || i == trig) level += sample_energy(c) * f / 1000.0 * 8.0;
		if (decay > 0) level = 4000 + (level - 4000) * exp(-interval_us / decay);
		else if (level > 15000) level = 1000;
		x[i] = level + 3.0 * grand() + acq(c, "analog_offset", 0) * 100 + par(c, "SETOFFADC", 2048) - 2048;
	}
	int L = (int)(acq(c, "peaking_time", 1.0) / (interval_us > 0 ? interval_us : 0.02));
	if (L < 2) L = 2;
	if (L > n / 4) L = n / 4 > 1 ? n / 4 : 1;
	double *sum = malloc((n + 1) * sizeof(double));
	sum[0] = 0;
	for (int i = 0; i < n; i++) sum[i + 1] = sum[i] + x[i];
	for (int i = 0; i < n; i++) {
		double v = x[i];
		if (strstr(type, "filter") || strstr(type, "energy") || !strcmp(type, "variance")) {
			double a = window_sum(sum, x, i - L + 1, i), b = window_sum(sum, x, i - 2 * L + 1, i - L);
			v = 1000 + (a - b) / L;
			if (!strcmp(type, "variance")) v = fabs(a - b) / L;
		} else if (strstr(type, "baseline") && strcmp(type, "baseline_history") != 0) v = 1000 + 3.0 * grand();
		else if (!strcmp(type, "baseline_history")) v = 1000 + 5.0 * grand() + 20 * sin(i / 200.0);
		else if (strstr(type, "average")) { double s = 0; for (int k = 0; k < 4; k++) s += x[i - k >= 0 ? i - k : 0]; v = s / 4; }
		c->trace[i] = v < 0 ? 0 : v > 65535 ? 65535 : (uint32_t)v;
	}
	free(sum);
	free(x);
}

#define DETC_DURATION 3.0
static const char *detc_steps[] = { "Measuring the baseline", "Collecting pulses", "Fitting the pulse model",
	"Optimizing the rise time", "Characterization finished" };

static void detc_update(chan_t *c)
{
	if (c->detc_state != 1 || now_s() - c->detc_start < DETC_DURATION) return;
	c->detc_state = 2;
	calc_dc_offset(c);
	acq_set(c, "detection_threshold", 0.3 + 0.05 * urand());
	acq_set(c, "risetime_optimization", 4.0 * floor(20 + 10 * urand()));
	lg(3, "characterization", "channel %d characterized", c->alias);
}

static double pulse(double t, int noisy)
{
	double v = t < 0 ? 0 : 1.0 * (exp(-t / 40.0) - exp(-t / 0.4));
	return v + (noisy ? 0.01 * grand() : 0);
}

EXPORT int quaronixDoSpecialRun(int detChan, const char *name, double *info)
{
	ENTER;
	NEED_START;
	if (name == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	GET_CHAN(c, detChan);
	if (trace_type_ok(name)) {
		int n;
		double us;
		if (board == B_FALCONXN) {
			if (info == NULL) LEAVE(fail(__func__, E_NULL, name));
			n = (int)info[0];
			if (n < 1024) n = 1024;
			if (n > 524288) n = 524288;
			info[0] = n;
			us = acq(c, "adc_trace_decimation", 1) / acq(c, "clock_speed", 250.0);
		} else {
			double tick = wait_scaled() ? 20.0 : 25.0, ns = info ? info[1] : tick;
			ns = floor(ns / tick + 0.5) * tick;
			if (ns < tick) ns = tick;
			if (info) info[1] = wait_scaled() ? ns / 1e9 : ns;
			us = ns / 1000.0;
			n = is_udxp() || board == B_DXPX10P ? 4096 : 8192;
		}
		/* One run captures the whole module: each channel's trace from its own state. */
		for (int i = mods[c->module].first; i < mods[c->module].first + mods[c->module].nch; i++) make_trace(&chans[i], name, n, us);
	} else if (!strcmp(name, "baseline_history")) {
		/* Baseline samples around zero with a slow drift, one per baseline event. */
		free(c->hist);
		c->hist_len = 1024;
		c->hist = malloc(c->hist_len * sizeof(int32_t));
		double noise = 4.0 + 20.0 / sqrt(acq(c, "peaking_time", 1.0) > 0.05 ? acq(c, "peaking_time", 1.0) : 0.05);
		for (int i = 0; i < c->hist_len; i++) c->hist[i] = (int32_t)floor(noise * grand() + 30 * sin(i / 100.0) + 0.5);
	} else if (!strcmp(name, "calc_dc_offset")) {
		calc_dc_offset(c);
	} else if (!strcmp(name, "adjust_offsets")) {
		if (info == NULL) LEAVE(fail(__func__, E_NULL, name));
		double target = floor(info[0] + 0.5);
		if (target < 0) target = 0;
		if (target > 4095) target = 4095;
		par_set(c, "SETOFFADC", target);
		info[0] = target;
	} else if (!strcmp(name, "detc-start")) {
		c->detc_state = 1;
		c->detc_start = now_s();
	} else if (!strcmp(name, "detc-stop")) {
		if (c->detc_state == 1) c->detc_state = 3;
	} else if (!strcmp(name, "begin_bias_scan")) {
		c->scan_active = 1;
		c->scan_pts = 0;
		c->scan_start = now_s();
	} else if (!strcmp(name, "end_bias_scan")) {
		scan_done(c);
		c->scan_active = 0;
	} else if (!strcmp(name, "set_bias_dac")) {
		acq_set(c, "bias_dac_zero", acq(c, "bias_dac_set_zero", 0));
		lg(3, __func__, "channel %d: bias DAC set to %f", detChan, acq(c, "bias_set_dac", 0));
	} else LEAVE(fail(__func__, E_BAD_NAME, name));
	lg(3, __func__, "channel %d: %s", detChan, name);
	LEAVE(OK);
}

EXPORT int quaronixGetSpecialRunData(int detChan, const char *name, void *value)
{
	ENTER;
	NEED_START;
	if (name == NULL || value == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	GET_CHAN(c, detChan);
	detc_update(c);
	double frac = c->detc_state == 1 ? (now_s() - c->detc_start) / DETC_DURATION : c->detc_state == 2 ? 1 : 0;
	const char *step = detc_steps[c->detc_state == 2 ? 4 : (int)(frac * 4) > 3 ? 3 : (int)(frac * 4)];
	if (!strcmp(name, "adc_trace_length")) {
		if (c->trace == NULL) LEAVE(fail(__func__, E_NO_SPECTRUM, name));
		*(int32_t *)value = c->trace_len;
	} else if (!strcmp(name, "adc_trace")) {
		if (c->trace == NULL) LEAVE(fail(__func__, E_NO_SPECTRUM, name));
		memcpy(value, c->trace, c->trace_len * sizeof(uint32_t));
	} else if (!strcmp(name, "baseline_history_length")) *(int32_t *)value = c->hist ? c->hist_len : 0;
	else if (!strcmp(name, "baseline_history")) {
		if (c->hist == NULL) LEAVE(fail(__func__, E_NO_SPECTRUM, name));
		memcpy(value, c->hist, c->hist_len * sizeof(int32_t));
	} else if (!strcmp(name, "dc_offset")) *(double *)value = c->dc_offset;
	else if (!strcmp(name, "detc-running")) *(int32_t *)value = c->detc_state == 1;
	else if (!strcmp(name, "detc-percentage")) *(int32_t *)value = (int)(frac * 100);
	else if (!strcmp(name, "detc-successful")) *(int32_t *)value = c->detc_state == 2;
	else if (!strcmp(name, "detc-progress-text-size")) *(int32_t *)value = (int)strlen(step) + 1;
	else if (!strcmp(name, "detc-progress-text")) strcpy(value, step);
	else if (!strncmp(name, "detc-", 5) && strstr(name, "-pulse-")) {
		int kind = strstr(name, "example") ? 0 : strstr(name, "model") ? 1 : strstr(name, "final") ? 2 : -1, n = c->detc_state == 2 ? 256 : 0;
		if (kind < 0) LEAVE(fail(__func__, E_BAD_NAME, name));
		if (strstr(name, "-size")) *(int32_t *)value = n;
		else if (strstr(name, "-x")) for (int i = 0; i < n; i++) ((double *)value)[i] = (i - 20) * 0.4;
		else if (strstr(name, "-y")) {
			for (int i = 0; i < n; i++) {
				double t = (i - 20) * 0.4;
				((double *)value)[i] = kind == 2 ? (t < 0 ? 0 : t < 8 ? t / 8 : t < 10 ? 1 : t < 18 ? (18 - t) / 8 : 0) : pulse(t, kind == 0);
			}
		} else LEAVE(fail(__func__, E_BAD_NAME, name));
	} else if (!strcmp(name, "bias_scan_trace_length") || !strcmp(name, "bias_scan_noise_length")) *(int32_t *)value = scan_steps(c);
	else if (!strcmp(name, "bias_scan_trace") || !strcmp(name, "bias_scan_noise")) {
		int n = scan_steps(c), done = scan_done(c), noise = !strcmp(name, "bias_scan_noise");
		for (int i = 0; i < n; i++) {
			double v = acq(c, "bias_scan_start_offset", -1024) + i * acq(c, "bias_scan_step_size", 8), r;
			if (noise) r = i < done ? 3 + 20 * exp(-pow((fabs(v) - 300) / 60, 2)) + urand() : 0;
			else r = i < done ? 2048 + 600 * tanh(v / 150) + 0.3 * v + 2 * grand() : 2048;
			((uint32_t *)value)[i] = r < 0 ? 0 : r > 4095 ? 4095 : (uint32_t)r;
		}
	} else LEAVE(fail(__func__, E_BAD_NAME, name));
	LEAVE(OK);
}

/* ---- board operations and DSP parameters ------------------------------------------------------- */
EXPORT int quaronixBoardOperation(int detChan, const char *name, void *value)
{
	ENTER;
	NEED_START;
	if (name == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	GET_CHAN(c, detChan);
	if (value == NULL) LEAVE(fail(__func__, E_NULL, name));
	int udxp = is_udxp();
	if (!strcmp(name, "apply")) {
		*(int32_t *)value = 0;
	} else if (!strcmp(name, "mapping_pixel_next")) {
		unit_t *u = unit_of(c);
		if (u == NULL || !mods[c->module].mapping || u->mode == 3) LEAVE(E_NOT_ACTIVE);
		advance(c->module);
		double t = now_s();
		if (close_pixel(u, t - u->pixel_start)) u->pixel_start = t;
		int total = (int)acq(c, "num_map_pixels", 0);
		if (total > 0 && u->pixel >= total) map_advance(c->module, t);
	} else if (!strcmp(name, "buffer_done")) {
		unit_t *u = unit_of(c);
		char b = *(char *)value;
		if (u == NULL || (b != 'a' && b != 'b')) LEAVE(fail(__func__, E_BAD_VALUE, name));
		u->full[b == 'b'] = 0;
		u->pixels[b == 'b'] = 0;
		u->len[b == 'b'] = 0;
		if (mods[c->module].mapping) advance(c->module);
	} else if (!strcmp(name, "get_serial_number")) {
		if (!udxp && board != B_FALCONXN) LEAVE(E_BAD_NAME);
		snprintf(value, MAXSYM, "%s%04d%02d", udxp ? "UDXP" : "FXN", 1024 + c->module, c->modchan);
	} else if (!strcmp(name, "get_board_features")) {
		*(uint32_t *)value = udxp ? 0x1E : board == B_FALCONXN ? (1u << 17) | (1u << 18) : 0;
	} else if (!strcmp(name, "get_cvr") || !strcmp(name, "get_svr") || !strcmp(name, "get_csr")) {
		if (!(board == B_XMAP || board == B_STJ || board == B_MERCURY) || (!strcmp(name, "get_csr") && board != B_STJ))
			LEAVE(fail(__func__, E_BAD_NAME, name));
		*(uint32_t *)value = !strcmp(name, "get_cvr") ? 0x0102 : !strcmp(name, "get_svr") ? 0x0203001A
		                   : (par(c, "AMCTRL", 0) ? 0x40000000u : 0) | 1u;
	} else if (board == B_MERCURY && !strcmp(name, "get_usb_version")) *(uint32_t *)value = 0x02010004;
	else if (!udxp) LEAVE(fail(__func__, E_BAD_NAME, name));
	else if (!strcmp(name, "get_preamp_type")) {
		block_t *d = sec[S_DET].n ? &sec[S_DET].b[0] : NULL;
		const char *t = bget(d, "type");
		*(uint16_t *)value = t && !strcmp(t, "rc_feedback") ? 1 : 0;
	} else if (!strcmp(name, "get_hardware_status")) {
		uint8_t *b = value;
		b[0] = 0; b[1] = 1; b[2] = module_active(c->module); b[3] = 0; b[4] = 0;
	} else if (!strcmp(name, "get_board_info")) {
		uint8_t *b = value;
		memset(b, 0, 23 + 3 * UDXP_FIPPIS);
		b[0] = 1; b[1] = 3; b[2] = 2; b[3] = 2; b[4] = 4; b[5] = 1; b[6] = (uint8_t)acq(c, "clock_speed", 40);
		b[7] = 0x07; b[8] = UDXP_FIPPIS; b[9] = 2; b[10] = 0x00; b[11] = 0x40; b[12] = 1; b[13] = 1; b[14] = 1;
		b[15] = 40; b[16] = 0;
		for (int i = 0; i < UDXP_FIPPIS; i++) { b[17 + 3 * i] = 2 * i; b[18 + 3 * i] = 5; b[19 + 3 * i] = 0; }
	} else if (!strcmp(name, "get_number_of_fippis")) *(uint16_t *)value = UDXP_FIPPIS;
	else if (!strcmp(name, "get_number_pt_per_fippi")) *(uint16_t *)value = UDXP_PTS;
	else if (!strcmp(name, "get_peaking_time_ranges")) {
		for (int i = 0; i < UDXP_FIPPIS; i++) {
			((double *)value)[2 * i] = udxp_pts[i][0];
			((double *)value)[2 * i + 1] = udxp_pts[i][UDXP_PTS - 1];
		}
	} else if (!strcmp(name, "get_peaking_times")) memcpy(value, udxp_pts, sizeof udxp_pts);
	else if (!strcmp(name, "save_genset") || !strcmp(name, "save_parset"))
		lg(3, __func__, "channel %d: %s %u saved", detChan, name, *(uint16_t *)value);
	else if (!strcmp(name, "get_udxp_cpld_version")) *(uint32_t *)value = 0x01020003;
	else if (!strcmp(name, "get_udxp_cpld_variant")) *(uint32_t *)value = 1;
	else if (!strcmp(name, "get_usb_version")) *(uint32_t *)value = 0x02010004;
	else LEAVE(fail(__func__, E_BAD_NAME, name));
	lg(4, __func__, "channel %d: %s", detChan, name);
	LEAVE(OK);
}

/* The baseline event counter lives in BASEEVTSHI/LO (BASEEVTS0/1): refresh them before reads. */
static void refresh_counters(chan_t *c)
{
	advance(c->module);
	uint32_t n = (uint32_t)c->base_events;
	par_set(c, board == B_DXPX10P ? "BASEEVTS0" : "BASEEVTSHI", n >> 16);
	par_set(c, board == B_DXPX10P ? "BASEEVTS1" : "BASEEVTSLO", n & 0xFFFF);
}

EXPORT int quaronixGetNumParams(int detChan, unsigned short *n)
{
	ENTER;
	NEED_START;
	const char *name = "params";
	GET_CHAN(c, detChan);
	*n = (unsigned short)c->npar;
	LEAVE(OK);
}

EXPORT int quaronixGetParamName(int detChan, unsigned short idx, char *out)
{
	ENTER;
	NEED_START;
	const char *name = "param name";
	GET_CHAN(c, detChan);
	if (idx >= c->npar) LEAVE(fail(__func__, E_BAD_VALUE, name));
	snprintf(out, MAXSYM, "%s", c->par[idx].name);
	LEAVE(OK);
}

EXPORT int quaronixGetParamData(int detChan, const char *name, void *value)
{
	ENTER;
	NEED_START;
	GET_CHAN(c, detChan);
	if (strcmp(name, "values") != 0) LEAVE(fail(__func__, E_BAD_NAME, name));
	refresh_counters(c);
	for (int i = 0; i < c->npar; i++) ((uint16_t *)value)[i] = c->par[i].v;
	LEAVE(OK);
}

EXPORT int quaronixGetParameter(int detChan, const char *name, unsigned short *value)
{
	ENTER;
	NEED_START;
	if (name == NULL || value == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	GET_CHAN(c, detChan);
	refresh_counters(c);
	int i = par_find(c, name);
	if (i < 0) LEAVE(fail(__func__, E_NOT_FOUND, name));
	*value = c->par[i].v;
	LEAVE(OK);
}

EXPORT int quaronixSetParameter(int detChan, const char *name, unsigned short value)
{
	ENTER;
	NEED_START;
	if (name == NULL) LEAVE(fail(__func__, E_NULL, "name"));
	GET_CHAN(c, detChan);
	par_set(c, name, value);
	lg(3, __func__, "channel %d: %s = %u", detChan, name, value);
	LEAVE(OK);
}

/* ---- the network boards' discovery ------------------------------------------------------------- */
/* Stands in for a falconxn board's answer to the discovery datagram that the wizard's search sends
 * (FalconxDiscover, to FalconxDiscoveryAddress:8755): from the program's start, when it loads this
 * library, a thread listens on 127.0.0.1:8755 UDP, which only this machine's datagrams reach, and
 * answers each discovery datagram to its sender with the channel count of falconxn.ini, a serial
 * number and a product name. */
static void *discovery(void *arg)
{
	int s = (int)(intptr_t)arg;
	static const char answer[] = "numChannels=8\nserialNumber=FXN102400\nproductName=FalconXn\n";
	char buf[512];
	for (;;) {
		struct sockaddr_in from;
		socklen_t len = sizeof from;
		ssize_t n = recvfrom(s, buf, sizeof buf, 0, (struct sockaddr *)&from, &len);
		if (n < 0) continue;
		sendto(s, answer, sizeof answer - 1, 0, (struct sockaddr *)&from, len);
		pthread_mutex_lock(&mtx);
		lg(3, "discovery", "answered %s:%d", inet_ntoa(from.sin_addr), ntohs(from.sin_port));
		pthread_mutex_unlock(&mtx);
	}
	return NULL;
}

__attribute__((constructor)) static void start_discovery(void)
{
	struct sockaddr_in at = { .sin_family = AF_INET, .sin_port = htons(8755), .sin_addr.s_addr = htonl(INADDR_LOOPBACK) };
	int s = socket(AF_INET, SOCK_DGRAM, 0);
	pthread_t t;
	if (s < 0) return;
	/* Where another running program holds the port, that one answers. */
	if (bind(s, (struct sockaddr *)&at, sizeof at) != 0 || pthread_create(&t, NULL, discovery, (void *)(intptr_t)s) != 0) close(s);
	else pthread_detach(t);
}
