/*
 * Stand-in for the Windows spooler (winspool.drv), the calls with which Perifericos.RawPrinterHelper
 * sends a document of raw bytes to a printer. A printer is the CUPS queue of that name, a document
 * one CUPS job whose bytes reach the queue unchanged (raw). A failed call returns FALSE with a
 * Win32 error code in errno, which Mono hands on as Marshal.GetLastWin32Error: an unknown queue
 * fails OpenPrinterA as the spooler does (ERROR_INVALID_PRINTER_NAME), a queue that takes no job
 * fails the document (ERROR_NOT_READY). Mapped to "winspool.Drv" by Perifericos.dll.config.
 */
#include <cups/cups.h>
#include <errno.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_NOT_READY 21
#define ERROR_INVALID_PRINTER_NAME 1801

typedef struct { const char *pDocName, *pOutputFile, *pDataType; } DOC_INFO_1A;
typedef struct { char *fila; int job; } impressora;

static int falha(int erro)
{
    errno = erro;
    return 0;
}

int OpenPrinterA(const char *nome, impressora **h, void *padrao)
{
    cups_dest_t *dest = nome ? cupsGetNamedDest(CUPS_HTTP_DEFAULT, nome, NULL) : NULL;
    *h = NULL;
    if (!dest)
        return falha(ERROR_INVALID_PRINTER_NAME);
    cupsFreeDests(1, dest);
    *h = calloc(1, sizeof(impressora));
    (*h)->fila = strdup(nome);
    return 1;
}

/* Returns the job id, as the spooler does. */
int StartDocPrinterA(impressora *h, int nivel, const DOC_INFO_1A *di)
{
    const char *titulo = di && di->pDocName ? di->pDocName : "";
    if (!h || h->job)
        return falha(ERROR_INVALID_HANDLE);
    h->job = cupsCreateJob(CUPS_HTTP_DEFAULT, h->fila, titulo, 0, NULL);
    if (!h->job)
        return falha(ERROR_NOT_READY);
    if (cupsStartDocument(CUPS_HTTP_DEFAULT, h->fila, h->job, titulo, CUPS_FORMAT_RAW, 1) != HTTP_STATUS_CONTINUE)
    {
        cupsCancelJob(h->fila, h->job);
        h->job = 0;
        return falha(ERROR_NOT_READY);
    }
    return h->job;
}

int StartPagePrinter(impressora *h)
{
    return h && h->job ? 1 : falha(ERROR_INVALID_HANDLE);
}

int WritePrinter(impressora *h, const void *dados, int n, int *escritos)
{
    *escritos = 0;
    if (!h || !h->job)
        return falha(ERROR_INVALID_HANDLE);
    if (cupsWriteRequestData(CUPS_HTTP_DEFAULT, dados, n) != HTTP_STATUS_CONTINUE)
        return falha(ERROR_NOT_READY);
    *escritos = n;
    return 1;
}

int EndPagePrinter(impressora *h)
{
    return StartPagePrinter(h);
}

int EndDocPrinter(impressora *h)
{
    if (!h || !h->job)
        return falha(ERROR_INVALID_HANDLE);
    h->job = 0;
    return cupsFinishDocument(CUPS_HTTP_DEFAULT, h->fila) <= IPP_STATUS_OK_CONFLICTING ? 1 : falha(ERROR_NOT_READY);
}

int ClosePrinter(impressora *h)
{
    if (!h)
        return falha(ERROR_INVALID_HANDLE);
    free(h->fila);
    free(h);
    return 1;
}
