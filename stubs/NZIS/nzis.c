/*
 * Stand-in for the NZIS client library (NZIS.dll) and the NHIS server behind it.
 * Exports the two functions that LocalServer.UI.Wpf.NHIS.NHISClient declares; every answer is a text in a
 * static buffer. SendXmlToNZISSharp is declared with CharSet.Auto: on Linux its strings arrive as UTF-8 char*.
 * Build: gcc -shared -fPIC -o NZIS.dll nzis.c
 */
#include <stdio.h>
#include <string.h>
#include <time.h>

#define S(x) ((x) ? (x) : "")

static char answer[1024];

/* A token made from the certificate serial number, the environment and the time it was given. */
char *GetTokenNZISSharp(char *serNum, int isTest)
{
    snprintf(answer, sizeof answer, "nzis-%s-%s-%ld", isTest ? "test" : "live", *S(serNum) ? serNum : "default", (long)time(NULL));
    return answer;
}

/* Receives an XML with a token: ERROR when either is empty, else a reply naming the URL and the XML's size. */
char *SendXmlToNZISSharp(char *URL, char *Token, char *XMLtoSend, char *serNum, int isTest)
{
    if (*S(Token) == 0 || *S(XMLtoSend) == 0)
        snprintf(answer, sizeof answer, "ERROR: %s is empty", *S(Token) == 0 ? "token" : "XML");
    else
        snprintf(answer, sizeof answer, "OK %s received %zu bytes of XML%s", S(URL), strlen(XMLtoSend), isTest ? " (TEST)" : "");
    return answer;
}
