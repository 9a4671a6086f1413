/* Stand-in for Outlook's COM objects: wraps Mono's COM pointer to a managed object so that Marshal.GetObjectForIUnknown gives a real COM object (x86_64, aarch64). */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define NSLOTS 128                     /* 3 IUnknown + up to 125 methods per interface */
typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;
static const GUID IID_IUnknown = {0, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

typedef struct W W;
typedef struct { int (*QI)(void *, const GUID *, void **); uint32_t (*AddRef)(void *); uint32_t (*Release)(void *); } IUnkVt;
struct W {                 /* layout used by the asm thunks: inner at offset 8 */
    void **vtbl;
    void *inner;           /* inner interface pointer (owned ref) */
    W *ident;              /* identity object (IUnknown); ident->ident == ident */
    W *next;               /* tear-off list (only meaningful on identity) */
    GUID iid;
    int refs;              /* only used on identity */
};
#define VT(p) (*(IUnkVt **)(p))

static uint32_t w_addref(W *w) { return __atomic_add_fetch(&w->ident->refs, 1, __ATOMIC_SEQ_CST); }
static uint32_t w_release(W *w) {
    W *id = w->ident;
    int r = __atomic_sub_fetch(&id->refs, 1, __ATOMIC_SEQ_CST);
    if (r == 0) {
        W *t = id->next;
        while (t) { W *n = t->next; VT(t->inner)->Release(t->inner); free(t); t = n; }
        VT(id->inner)->Release(id->inner);
        free(id);
    }
    return r;
}
static void *thunks[NSLOTS];
/* No lock is held while calling into the runtime (inner QI enters Mono): doing so deadlocked
   under multi-threaded load. Tear-offs are pushed lock-free; a rare duplicate per IID is harmless. */
static int w_qi(W *w, const GUID *iid, void **ppv) {
    W *id = w->ident, *t, *head;
    void *p = NULL;
    int hr;
    if (!memcmp(iid, &IID_IUnknown, sizeof(GUID))) { w_addref(id); *ppv = id; return 0; }
    for (t = __atomic_load_n(&id->next, __ATOMIC_ACQUIRE); t; t = t->next)
        if (!memcmp(iid, &t->iid, sizeof(GUID))) { w_addref(t); *ppv = t; return 0; }
    hr = VT(id->inner)->QI(id->inner, iid, &p);
    if (hr < 0 || !p) { *ppv = NULL; return hr < 0 ? hr : (int)0x80004002; /* E_NOINTERFACE */ }
    t = calloc(1, sizeof(W));
    t->vtbl = thunks; t->inner = p; t->ident = id; t->iid = *iid;
    head = __atomic_load_n(&id->next, __ATOMIC_ACQUIRE);
    do t->next = head; while (!__atomic_compare_exchange_n(&id->next, &head, t, 0, __ATOMIC_ACQ_REL, __ATOMIC_ACQUIRE));
    w_addref(t); *ppv = t; return 0;
}

/* Slots >= 3: replace `this` with this->inner and tail-jump to inner's same slot.
   All other integer/FP argument registers and stack args are untouched. 16 bytes per thunk. */
#if defined(__x86_64__)
__asm__(".text\n.p2align 4\ncomwrap_thunks:\n.set i,0\n.rept 128\n"
        " movq 8(%rdi),%rdi\n movq (%rdi),%rax\n jmp *(i*8)(%rax)\n.p2align 4\n.set i,i+1\n.endr\n");
#elif defined(__aarch64__)
__asm__(".text\n.p2align 4\ncomwrap_thunks:\n.set i,0\n.rept 128\n"
        " ldr x0,[x0,#8]\n ldr x16,[x0]\n ldr x16,[x16,#(i*8)]\n br x16\n.set i,i+1\n.endr\n");
#else
#error "unsupported architecture"
#endif
extern char comwrap_thunks[];

/* Takes ownership of one reference on `unk`; returns identity wrapper with refcount 1. */
void *comwrap_create(void *unk) {
    W *w;
    if (!thunks[0]) {
        for (int i = 3; i < NSLOTS; i++) thunks[i] = comwrap_thunks + 16 * i;
        thunks[1] = (void *)w_addref; thunks[2] = (void *)w_release;
        __atomic_store_n(&thunks[0], (void *)w_qi, __ATOMIC_RELEASE);
    }
    w = calloc(1, sizeof(W));
    w->vtbl = thunks; w->inner = unk; w->ident = w; w->iid = IID_IUnknown; w->refs = 1;
    return w;
}
