/* Stand-in for the staging library (cstage.dll): its schema data set, plain static arrays included
   once by cstage.c. Every answer of the stand-in is computed from these arrays. */

/* A table row: column 1 code, column 2 (what staging derives from the code), description. */
typedef struct { const char *code, *col2, *desc; } Row;

/* What a table number means in every schema. title 0: "CS Site-Specific Factor n"; subtitle 0:
   the schema's own (Schema.ssf). pattern: one '#' per digit. role: 1 staging input, 2 site-specific
   factor, 3 schema discriminator. rows: the inputs' rows, shared by all schemas. */
typedef struct { const char *title, *subtitle, *pattern, *hdr2; int role; const Row *rows; } Common;

/* A schema's own table: its rows and its notes and footnotes (lists end with 0). */
typedef struct { int num; const Row *rows; const char *notes[3], *foot[3]; } Tab;

/* A schema. site_lo..site_hi, hist_lo..hist_hi and disc (the SSF25 code that selects it, "" when
   site and histology fix it) are its row of the built-in Schema ID table. ssf: SSF1-SSF25
   subtitles ("" = not applicable). tabs end with num 0. */
typedef struct {
  const char *name, *abbr, *title, *subtitle, *summary, *date, *notes[3];
  const char *site_lo, *site_hi, *hist_lo, *hist_hi, *disc;
  const char *ssf[25];
  const Tab *tabs;
} Schema;

/* Display forms of storage codes. kind: T, N, M, G (stage group), D (descriptor), S (summary
   stage); stor6: the 6th-edition storage code, stor7: the 7th-edition one. */
typedef struct { char kind; const char *stor6, *stor7, *disp; } Disp;

/* Staging inputs. The last row of each table is its "unknown" code (the baseline). */
static const Row size_rows[] = {
  {"000", "", "No mass or tumor found"}, {"010", "", "10 mm or less"}, {"020", "", "11 to 20 mm"},
  {"050", "", "21 to 50 mm"}, {"990", "", "Microscopic focus only"}, {"999", "", "Size unknown"}, {0}};
static const Row ext_rows[] = {   /* column 2: T storage code */
  {"000", "05", "In situ, noninvasive"}, {"100", "10", "Confined to the site of origin"},
  {"200", "20", "Into the wall of the organ"}, {"400", "30", "Into adjacent tissue"},
  {"600", "40", "Into adjacent organs"}, {"950", "00", "No evidence of primary tumor"},
  {"999", "99", "Extension unknown"}, {0}};
static const Row eval_rows[] = {  /* column 2: descriptor of T, N or M */
  {"0", "c", "Clinical evaluation only"}, {"3", "p", "Surgical resection, no prior treatment"},
  {"6", "y", "Resection after neoadjuvant treatment"}, {"9", "c", "Not assessed or unknown"}, {0}};
static const Row nodes_rows[] = { /* column 2: N storage code */
  {"000", "00", "No regional node involvement"}, {"100", "10", "First-station regional nodes"},
  {"200", "20", "Second-station regional nodes"}, {"300", "30", "Fixed or matted regional nodes"},
  {"999", "99", "Nodes unknown"}, {0}};
static const Row pos_rows[] = {
  {"00", "", "All nodes examined negative"}, {"01", "", "1 node positive"}, {"02", "", "2 nodes positive"},
  {"97", "", "Positive nodes, number unknown"}, {"98", "", "No nodes examined"}, {"99", "", "Unknown"}, {0}};
static const Row exam_rows[] = {
  {"00", "", "No nodes examined"}, {"01", "", "1 node examined"}, {"02", "", "2 nodes examined"},
  {"10", "", "10 nodes examined"}, {"95", "", "Aspiration of nodes only"}, {"99", "", "Unknown"}, {0}};
static const Row mets_rows[] = {  /* column 2: M storage code */
  {"00", "00", "No distant metastasis"}, {"10", "10", "Distant lymph nodes"},
  {"40", "10", "Distant metastasis"}, {"99", "99", "Metastasis unknown"}, {0}};

static const Common common[34] = {
  {"CS Tumor Size", "Tumor Size", "###", "", 1, size_rows},
  {"CS Extension", "Extension", "###", "T", 1, ext_rows},
  {"CS Tumor Size/Ext Eval", "Tumor Size/Extension Evaluation", "#", "T Descriptor", 1, eval_rows},
  {"CS Lymph Nodes", "Regional Lymph Nodes", "###", "N", 1, nodes_rows},
  {"CS Lymph Nodes Eval", "Regional Nodes Evaluation", "#", "N Descriptor", 1, eval_rows},
  {"CS Reg Nodes Positive", "Regional Nodes Positive", "##", "", 1, pos_rows},
  {"CS Reg Nodes Examined", "Regional Nodes Examined", "##", "", 1, exam_rows},
  {"CS Mets at DX", "Distant Metastasis at Diagnosis", "##", "M", 1, mets_rows},
  {"CS Mets Eval", "Distant Metastasis Evaluation", "#", "M Descriptor", 1, eval_rows},
  [9 ... 32] = {0, 0, "###", "", 2, 0},
  {"CS Site-Specific Factor 25", 0, "###", "Status", 3, 0},
};

/* Site-specific factors and discriminators (tables 10-34). */
static const Row lun_ssf1[] = {
  {"000", "", "No separate nodules"}, {"010", "", "Nodules in the same lobe"},
  {"020", "", "Nodules in another lobe"}, {"999", "", "Unknown"}, {0}};
static const Row lun_ssf2[] = {
  {"000", "", "No pleural invasion"}, {"010", "", "Invasion of the inner layer"},
  {"020", "", "Invasion through the surface"}, {"999", "", "Unknown"}, {0}};
static const Row node_size[] = {
  {"000", "", "No involved nodes"}, {"010", "", "10 mm or less"}, {"030", "", "11 to 30 mm"},
  {"060", "", "31 to 60 mm"}, {"999", "", "Unknown"}, {0}};
static const Row sto_ssf1[] = {
  {"000", "", "Nodes not clinically involved"}, {"001", "", "Nodes clinically involved"},
  {"999", "", "Unknown"}, {0}};
static const Row nas_disc[] = {
  {"010", "", "Nasopharynx"}, {"020", "", "Pharyngeal tonsil"}, {"999", "ERROR", "Invalid discriminator"}, {0}};
static const Row sto_disc[] = {{"981", "", "Stomach"}, {"982", "", "Esophagus GE junction"}, {0}};

static const Tab lun_tabs[] = {
  {10, lun_ssf1, {"Count nodules of the same histology only."}, {"Stand-in data."}},
  {11, lun_ssf2, {"Code the deepest layer invaded.", "Use 999 when no pathology report exists."}, {0}},
  {0}};
static const Tab nas_tabs[] = {
  {10, node_size, {"Record the largest involved node."}, {0}},
  {34, nas_disc, {"Code 999 selects no schema."}, {"Shared by Nasopharynx and PharyngealTonsil."}},
  {0}};
static const Tab sto_tabs[] = {
  {10, sto_ssf1, {0}, {0}},
  {34, sto_disc, {"The site and histology select the code."}, {0}},
  {0}};

/* Schema numbers are the 1-based positions in this array. */
static const Schema schemas[] = {
  {"Lung", "LUN", "Lung", "Bronchus and Lung", "C34.0-C34.9 Lung", "01/15/2024",
   {"Fixed by primary site and histology.", "Laterality is not used by this stand-in."},
   "C340", "C349", "8000", "9989", "",
   {"Separate Tumor Nodules", "Pleural Invasion", "Mediastinal Node Sampling"}, lun_tabs},
  {"Nasopharynx", "NAS", "Nasopharynx", "Posterior Wall of Nasopharynx", "C11.1 with discriminator 010", "02/01/2024",
   {"Needs a schema discriminator (SSF25)."},
   "C111", "C111", "8000", "9989", "010",
   {"Size of Lymph Nodes", "Upper Neck Nodes Extension", "Lower Neck Nodes Extension",
    [9] = "Viral Status", [24] = "Schema Discriminator"}, nas_tabs},
  {"PharyngealTonsil", "PHT", "Pharyngeal Tonsil", "Adenoid", "C11.1 with discriminator 020", "02/01/2024",
   {"Needs a schema discriminator (SSF25)."},
   "C111", "C111", "8000", "9989", "020",
   {"Size of Lymph Nodes", [24] = "Schema Discriminator"}, nas_tabs},
  {"Stomach", "STO", "Stomach", "Cardia to Pylorus", "C16.0-C16.9 Stomach", "03/01/2024",
   {"Fixed by primary site and histology; table 34 holds the 981/982 codes."},
   "C160", "C169", "8000", "9989", "",
   {"Clinical Assessment of Regional Nodes", [4] = "Depth of Invasion", [24] = "Schema Discriminator"}, sto_tabs},
};

static const Disp disps[] = {
  {'T', "99", "990", "TX"}, {'T', "00", "000", "T0"}, {'T', "05", "050", "Tis"}, {'T', "10", "100", "T1"},
  {'T', "20", "200", "T2"}, {'T', "30", "300", "T3"}, {'T', "40", "400", "T4"},
  {'N', "99", "990", "NX"}, {'N', "00", "000", "N0"}, {'N', "10", "100", "N1"}, {'N', "20", "200", "N2"},
  {'N', "30", "300", "N3"},
  {'M', "99", "990", "MX"}, {'M', "00", "000", "M0"}, {'M', "10", "100", "M1"},
  {'G', "00", "000", "0"}, {'G', "10", "100", "I"}, {'G', "20", "200", "II"}, {'G', "30", "300", "III"},
  {'G', "40", "400", "IV"}, {'G', "99", "990", "UNK"},
  {'D', "c", "c", "c"}, {'D', "p", "p", "p"}, {'D', "y", "y", "y"},
  {'S', "0", "0", "IS"}, {'S', "1", "1", "L"}, {'S', "2", "2", "RE"}, {'S', "3", "3", "RN"},
  {'S', "4", "4", "RE+RN"}, {'S', "7", "7", "D"}, {'S', "9", "9", "U"},
  {0}};
