/* Stand-in for the COM runtime's CoCreateInstance, which Mono calls in ole32 and which this
 * machine lacks. Mono ends the process when creating a COM object fails, so this creates, for any
 * class, a bare object that offers no interface but IUnknown: a cast to a component's interface
 * then fails, as where the component isn't registered. */
#include <stdlib.h>
#include <string.h>

#define E_NOINTERFACE ((int)0x80004002)

typedef struct Unknown Unknown;

typedef struct UnknownVtbl
{
    int (*QueryInterface)(Unknown *self, const unsigned char *iid, void **object);
    unsigned (*AddRef)(Unknown *self);
    unsigned (*Release)(Unknown *self);
} UnknownVtbl;

struct Unknown
{
    const UnknownVtbl *vtbl;
    unsigned references;
};

static const unsigned char IID_IUnknown[16] = { 0, 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };

static unsigned AddRef(Unknown *self)
{
    return ++self->references;
}

static unsigned Release(Unknown *self)
{
    unsigned references = --self->references;
    if (references == 0)
        free(self);
    return references;
}

static int QueryInterface(Unknown *self, const unsigned char *iid, void **object)
{
    if (memcmp(iid, IID_IUnknown, sizeof IID_IUnknown) != 0)
    {
        *object = NULL;
        return E_NOINTERFACE;
    }
    *object = self;
    AddRef(self);
    return 0;
}

static const UnknownVtbl unknownVtbl = { QueryInterface, AddRef, Release };

int CoCreateInstance(const void *clsid, void *outer, unsigned context, const unsigned char *iid, void **object)
{
    Unknown *created = malloc(sizeof *created);
    created->vtbl = &unknownVtbl;
    created->references = 0;
    int result = QueryInterface(created, iid, object);
    if (result != 0)
        free(created);
    return result;
}
