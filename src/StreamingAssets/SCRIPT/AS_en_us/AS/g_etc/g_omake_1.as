Side story 1
end()
