# Builds the native stand-ins and the projects, then runs the tests: make test
OBJC := /usr/lib/libobjc.dylib
SPARKLE := stubs/Sparkle/libSparkle.so

test: $(OBJC) $(SPARKLE)
	dotnet test tests/Tests.csproj

$(OBJC): stubs/libobjc/msgsend.c
	dpkg -s libobjc4 >/dev/null 2>&1 || (apt-get update && apt-get install -y libobjc4)
	gcc -shared -fPIC -O2 -o $@ $< -l:libobjc.so.4

$(SPARKLE): stubs/Sparkle/Sparkle.c
	gcc -shared -fPIC -O2 -o $@ $<

.PHONY: test
