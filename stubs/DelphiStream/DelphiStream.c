/* Stand-in for the desktop program's native stream allocator: the function whose pointer the
   native program hands to the parts, which call it back to size a stream before writing into it.
   A stream here is { memory, size }; the allocator resizes its memory and returns it. */
#include <stdlib.h>

typedef struct { void *memory; int size; } HostStream;

void *HostStreamAllocate(HostStream *stream, int newStreamSize)
{
    void *memory = realloc(stream->memory, newStreamSize > 0 ? newStreamSize : 1);
    if (memory == NULL)
        return NULL;
    stream->memory = memory;
    stream->size = newStreamSize;
    return memory;
}

/* The address of the allocator, as the native program would pass it. */
void *HostStreamAllocator(void) { return (void *)HostStreamAllocate; }

void HostStreamFree(HostStream *stream) { free(stream->memory); stream->memory = NULL; stream->size = 0; }
