/* Stand-in for Apple's libobjc.dylib: objc_msgSend and objc_msgSendSuper over Debian's GNU
 * Objective-C runtime. Each looks the method up and calls it with the same receiver, selector and
 * up to seven word-sized arguments, returning what it returns. */
typedef void *id;
typedef void *SEL;
typedef long word;
typedef word (*method) (id, SEL, word, word, word, word, word, word, word);
struct objc_super { id self; void *super_class; };

extern method objc_msg_lookup (id receiver, SEL op);
extern method objc_msg_lookup_super (struct objc_super *super, SEL op);

word objc_msgSend (id self, SEL op, word a1, word a2, word a3, word a4, word a5, word a6, word a7)
{
	return objc_msg_lookup (self, op) (self, op, a1, a2, a3, a4, a5, a6, a7);
}

word objc_msgSendSuper (struct objc_super *super, SEL op, word a1, word a2, word a3, word a4, word a5, word a6, word a7)
{
	return objc_msg_lookup_super (super, op) (super->self, op, a1, a2, a3, a4, a5, a6, a7);
}
