/*
 * Stand-in for the bootloader host library BootLoad_Utils.dll, where the OS is not Windows,
 * with only the export that BootLoad calls: CyBtldr_Program. It reads a .cyacd file, checks each
 * row, and sends each row's data through the caller's connection, reading each piece back to
 * compare it.
 *
 * .cyacd: a header line in hex (silicon ID 4 bytes, silicon revision 1 byte, checksum type
 * 1 byte), then one row a line, ':' and hex: array ID 1 byte, row number 2 bytes, data length
 * 2 bytes, the data, and a checksum byte (the two's complement of the sum of the other bytes).
 */
#include <stdio.h>
#include <string.h>

#define STATUS_SUCCESS   0x00
#define STATUS_OPEN      0x01
#define STATUS_READ      0x03
#define STATUS_WRITE     0x04
#define STATUS_FILE      0x10
#define STATUS_ROW       0x11
#define STATUS_VERIFY    0x12

#define LINE_MAX_BYTES   4096

typedef struct
{
    int (*OpenConnection)(void);
    int (*CloseConnection)(void);
    int (*ReadData)(unsigned char *buffer, int size);
    int (*WriteData)(unsigned char *buffer, int size);
    unsigned int MaxTransferSize;
} CyBtldr_CommunicationsData;

typedef void CyBtldr_ProgressUpdate(unsigned char arrayID, unsigned short rowNum);

typedef struct
{
    unsigned char arrayID;
    unsigned short rowNum;
    unsigned short length;
    unsigned char data[LINE_MAX_BYTES / 2];
} Row;

static int HexDigit(char c)
{
    if (c >= '0' && c <= '9')
    {
        return c - '0';
    }
    if (c >= 'A' && c <= 'F')
    {
        return c - 'A' + 10;
    }
    if (c >= 'a' && c <= 'f')
    {
        return c - 'a' + 10;
    }
    return -1;
}

/* Turns the hex text of a line into bytes; -1 when it is not hex or too long. */
static int ParseHex(const char *text, unsigned char *bytes, int max)
{
    int count = 0;

    while (text[0] != '\0' && text[0] != '\r' && text[0] != '\n')
    {
        int high = HexDigit(text[0]);
        int low = (high < 0) ? -1 : HexDigit(text[1]);

        if (low < 0 || count >= max)
        {
            return -1;
        }
        bytes[count++] = (unsigned char)((high << 4) | low);
        text += 2;
    }
    return count;
}

/* Reads one row line into row; STATUS_ROW when it is malformed or its checksum is wrong. */
static int ParseRow(const char *line, Row *row)
{
    unsigned char bytes[LINE_MAX_BYTES / 2];
    unsigned char sum = 0;
    int count;
    int i;

    if (line[0] != ':')
    {
        return STATUS_ROW;
    }
    count = ParseHex(line + 1, bytes, sizeof(bytes));
    if (count < 6)
    {
        return STATUS_ROW;
    }
    row->arrayID = bytes[0];
    row->rowNum = (unsigned short)((bytes[1] << 8) | bytes[2]);
    row->length = (unsigned short)((bytes[3] << 8) | bytes[4]);
    if (count != row->length + 6)
    {
        return STATUS_ROW;
    }
    for (i = 0; i < count; i++)
    {
        sum += bytes[i];
    }
    if (sum != 0)
    {
        return STATUS_ROW;
    }
    memcpy(row->data, bytes + 5, row->length);
    return STATUS_SUCCESS;
}

static int IsBlank(const char *line)
{
    return line[strspn(line, " \t\r\n")] == '\0';
}

/* Writes a row's data in pieces of at most MaxTransferSize and reads each piece back. */
static int SendRow(Row *row, CyBtldr_CommunicationsData *comm)
{
    unsigned char answer[LINE_MAX_BYTES / 2];
    int offset;
    int size;

    for (offset = 0; offset < row->length; offset += size)
    {
        size = row->length - offset;
        if (size > (int)comm->MaxTransferSize)
        {
            size = (int)comm->MaxTransferSize;
        }
        if (comm->WriteData(row->data + offset, size) != STATUS_SUCCESS)
        {
            return STATUS_WRITE;
        }
        if (comm->ReadData(answer, size) != STATUS_SUCCESS)
        {
            return STATUS_READ;
        }
        if (memcmp(row->data + offset, answer, size) != 0)
        {
            return STATUS_VERIFY;
        }
    }
    return STATUS_SUCCESS;
}

int CyBtldr_Program(const char *file, CyBtldr_CommunicationsData *comm, CyBtldr_ProgressUpdate *update)
{
    static char line[LINE_MAX_BYTES + 4];
    static Row row;
    unsigned char header[6];
    int status = STATUS_SUCCESS;
    FILE *stream = fopen(file, "r");

    if (stream == NULL)
    {
        return STATUS_FILE;
    }
    if (fgets(line, sizeof(line), stream) == NULL || ParseHex(line, header, sizeof(header)) != 6)
    {
        fclose(stream);
        return STATUS_FILE;
    }

    /* Every row is checked before the device is opened. */
    while (status == STATUS_SUCCESS && fgets(line, sizeof(line), stream) != NULL)
    {
        if (!IsBlank(line))
        {
            status = ParseRow(line, &row);
        }
    }
    if (status == STATUS_SUCCESS && comm->OpenConnection() != STATUS_SUCCESS)
    {
        status = STATUS_OPEN;
    }
    if (status != STATUS_SUCCESS)
    {
        fclose(stream);
        return status;
    }

    rewind(stream);
    fgets(line, sizeof(line), stream);
    while (status == STATUS_SUCCESS && fgets(line, sizeof(line), stream) != NULL)
    {
        if (!IsBlank(line))
        {
            ParseRow(line, &row);
            status = SendRow(&row, comm);
            if (status == STATUS_SUCCESS)
            {
                update(row.arrayID, row.rowNum);
            }
        }
    }
    comm->CloseConnection();
    fclose(stream);
    return status;
}
