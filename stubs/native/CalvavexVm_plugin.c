/* Stand-in for the native team-colour script VM "CalvavexVm_plugin". It runs no script: it keeps
   the scripts it is given by id and the functions registered by name, Execute runs nothing and
   returns false, and the argument stack is always empty. */

#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int (*CalvavexVMCSFunction)(void *vmState, const char *strFnName);

typedef struct Script
{
	int nId;
	char *strScript;
	struct Script *next;
} Script;

typedef struct Function
{
	char *strFnName;
	CalvavexVMCSFunction fn;
	struct Function *next;
} Function;

typedef struct
{
	Script *scripts;
	Function *functions;
} Vm;

static char *Copy(const char *str)
{
	size_t n = strlen(str) + 1;
	char *copy = malloc(n);
	if (copy != NULL)
		memcpy(copy, str, n);
	return copy;
}

void *Init(void)
{
	return calloc(1, sizeof(Vm));
}

void LoadGlueFunction(void *p)
{
	/* The stand-in has no built-in functions to load. */
	(void)p;
}

int RemoveScript(void *p, int nId)
{
	Vm *vm = p;
	if (vm == NULL)
		return 0;
	for (Script **link = &vm->scripts; *link != NULL; link = &(*link)->next)
	{
		if ((*link)->nId == nId)
		{
			Script *s = *link;
			*link = s->next;
			free(s->strScript);
			free(s);
			return 1;
		}
	}
	return 0;
}

int LoadScript(void *p, int nId, const char *strScript)
{
	Vm *vm = p;
	if (vm == NULL || strScript == NULL)
		return 0;
	RemoveScript(vm, nId);
	Script *s = malloc(sizeof(Script));
	if (s == NULL)
		return 0;
	s->nId = nId;
	s->strScript = Copy(strScript);
	s->next = vm->scripts;
	vm->scripts = s;
	return 1;
}

void RemoveScriptAll(void *p)
{
	Vm *vm = p;
	if (vm == NULL)
		return;
	while (vm->scripts != NULL)
		RemoveScript(vm, vm->scripts->nId);
}

int Execute(void *p, int nId)
{
	/* No script is run, so none succeeds. */
	(void)p;
	(void)nId;
	return 0;
}

void ExecuteAll(void *p)
{
	(void)p;
}

int RemoveFunction(void *p, const char *strFnName)
{
	Vm *vm = p;
	if (vm == NULL || strFnName == NULL)
		return 0;
	for (Function **link = &vm->functions; *link != NULL; link = &(*link)->next)
	{
		if (strcmp((*link)->strFnName, strFnName) == 0)
		{
			Function *f = *link;
			*link = f->next;
			free(f->strFnName);
			free(f);
			return 1;
		}
	}
	return 0;
}

void SetFunction(void *p, const char *strFnName, CalvavexVMCSFunction fn)
{
	Vm *vm = p;
	if (vm == NULL || strFnName == NULL)
		return;
	RemoveFunction(vm, strFnName);
	Function *f = malloc(sizeof(Function));
	if (f == NULL)
		return;
	f->strFnName = Copy(strFnName);
	f->fn = fn;
	f->next = vm->functions;
	vm->functions = f;
}

void ClearFunction(void *p)
{
	Vm *vm = p;
	if (vm == NULL)
		return;
	while (vm->functions != NULL)
		RemoveFunction(vm, vm->functions->strFnName);
}

void Destroy(void *p)
{
	if (p == NULL)
		return;
	RemoveScriptAll(p);
	ClearFunction(p);
	free(p);
}

/* The argument stack: empty, as no script ever calls a function. */
int GetStackCount(void *p) { (void)p; return 0; }
int GetStackType(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
signed char GetStackCharValue(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
unsigned char GetStackByteValue(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
short GetStackShortValue(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
unsigned short GetStackUshortValue(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
int GetStackIntValue(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
unsigned int GetStackUintValue(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
int64_t GetStackI64Value(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
uint64_t GetStackUi64Value(void *p, int nIdx) { (void)p; (void)nIdx; return 0; }
float GetStackFloatValue(void *p, int nIdx) { (void)p; (void)nIdx; return 0.0f; }
double GetStackDoubleValue(void *p, int nIdx) { (void)p; (void)nIdx; return 0.0; }
