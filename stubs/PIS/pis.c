/*
 * Stand-in for the PIS client library (PIS.dll) and the NHIF PIS server behind it.
 * Exports the functions that LocalServer.UI.Wpf.NHIF.PisClient declares; every answer is an ANSI text
 * in a static buffer. Uploads read the file they are given and keep the ids they give in memory.
 * Build: gcc -shared -fPIC -o PIS.dll pis.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define S(x) ((x) ? (x) : "")

static char answer[8192];
static long sizes[1024];
static int given;

static void base64(const char *s, char *out)
{
    static const char t[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    size_t n = strlen(s), i;
    for (i = 0; i < n; i += 3)
    {
        unsigned v = (unsigned char)s[i] << 16 | (i + 1 < n ? (unsigned char)s[i + 1] << 8 : 0) | (i + 2 < n ? (unsigned char)s[i + 2] : 0);
        *out++ = t[v >> 18 & 63];
        *out++ = t[v >> 12 & 63];
        *out++ = i + 1 < n ? t[v >> 6 & 63] : '=';
        *out++ = i + 2 < n ? t[v & 63] : '=';
    }
    *out = 0;
}

/* Receives a file: ERROR when it is missing or empty, else a receipt with a new file id and its size. */
static char *upload(const char *kind, const char *fileName, int isTest)
{
    FILE *f = fopen(S(fileName), "rb");
    long size = -1;
    if (f)
    {
        fseek(f, 0, SEEK_END);
        size = ftell(f);
        fclose(f);
    }
    if (size <= 0 || given == (int)(sizeof sizes / sizeof sizes[0]))
        snprintf(answer, sizeof answer, "ERROR: %s: file %s is %s%s", kind, S(fileName), size < 0 ? "missing" : size == 0 ? "empty" : "over the limit", isTest ? " (TEST)" : "");
    else
    {
        sizes[given++] = size;
        snprintf(answer, sizeof answer, "OK %s received file_id=%d size=%ld%s", kind, given, size, isTest ? " (TEST)" : "");
    }
    return answer;
}

/* Status of a file id that an upload gave; ERROR for any other. */
static char *view(const char *viewName, const char *fieldValue, int isTest)
{
    char *end;
    long id = strtol(S(fieldValue), &end, 10);
    if (*S(fieldValue) == 0 || *end != 0 || id < 1 || id > given)
        snprintf(answer, sizeof answer, "ERROR: %s: no file_id=%s%s", S(viewName), S(fieldValue), isTest ? " (TEST)" : "");
    else
        snprintf(answer, sizeof answer, "%s file_id=%ld status=ACCEPTED size=%ld%s", S(viewName), id, sizes[id - 1], isTest ? " (TEST)" : "");
    return answer;
}

/* Two notification rows (columns by tabs, rows by CRLF) for the EGN, date (yyyy-MM-dd) and practice code. */
char *GetMonthNotifPisSharpPtr(char *softwareCode, char *egn, char *viewName, char *operation, char *fieldName, char *fieldValue, char *serNum, int isTest, char *practiceCode)
{
    char text[512], data[700], date[9] = "";
    size_t used = 0;
    int partia, i, j;
    for (i = 0, j = 0; fieldValue && fieldValue[i] && j < 8; i++)
        if (fieldValue[i] != '-')
            date[j++] = fieldValue[i];
    answer[0] = 0;
    for (partia = 1; partia <= 2; partia++)
    {
        snprintf(text, sizeof text, "<notification egn=\"%s\" practice=\"%s\" date=\"%s\" partia=\"%d\"%s/>", S(egn), S(practiceCode), S(fieldValue), partia, isTest ? " test=\"1\"" : "");
        base64(text, data);
        used += snprintf(answer + used, sizeof answer - used,
                         "\t%s-%s-%d\t%s\t%s\t%.8s01\t%s\t%d\t%.2s\t%s\t\t\t\t\t\t\t%s\tUTF-8\t\t%d\r\n",
                         S(practiceCode), date, partia, S(egn), S(fieldValue), S(fieldValue), S(fieldValue), partia, S(practiceCode), S(practiceCode), data, partia);
    }
    return answer;
}

char *UploadElInvoiceSharpPtr(char *softwareCode, char *userId, char *lzNumber, char *purpose, char *fileName, char *serNum, int isTest)
{
    return upload("INVOICE", fileName, isTest);
}

char *UploadFinanceSharpPtr(char *softwareCode, char *userId, char *lzNumber, char *uin, char *contractNumber, char *contractDate, char *contractType, char *specCode, char *startDate, char *endDate, char *purpose, char *fileName, char *serNum, char *invoiceNumber, char *docDate, char *invoiceDate, char *signaturePosition)
{
    return upload("FINANCE", fileName, 0);
}

char *UploadFinanceSharpPtrTest(char *softwareCode, char *userId, char *lzNumber, char *uin, char *contractNumber, char *contractDate, char *contractType, char *specCode, char *startDate, char *endDate, char *purpose, char *fileName, char *serNum, char *invoiceNumber, char *docDate, char *invoiceDate, char *signaturePosition)
{
    return upload("FINANCE", fileName, 1);
}

char *GetViewPisSharpPtr(char *softwareCode, char *userId, char *viewName, char *operation, char *fieldName, char *fieldValue, char *serNum, char *lzNumber)
{
    return view(viewName, fieldValue, 0);
}

char *GetViewPisSharpPtrTest(char *softwareCode, char *userId, char *viewName, char *operation, char *fieldName, char *fieldValue, char *serNum, char *lzNumber)
{
    return view(viewName, fieldValue, 1);
}

char *UploadOtchetSharpPtr(char *softwareCode, char *userId, char *fileName, char *purpose, char *serNum, char *encoding, char *lzNumber)
{
    return upload("REPORT", fileName, 0);
}

char *UploadOtchetSharpPtrTest(char *softwareCode, char *userId, char *fileName, char *purpose, char *serNum, char *encoding, char *lzNumber)
{
    return upload("REPORT", fileName, 1);
}
